using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

public class UtilityTests
{
    [Fact]
    public unsafe void Crc32_SeedZeroInverted_BothMethodsAgree()
    {
        var data = Encoding.ASCII.GetBytes("123456789");
        fixed (byte* p = data)
        {
            Assert.Equal(0xD202D277u, Crc32.ComputeCrc32((nint)p, (uint)data.Length));
            Assert.Equal(0xD202D277u, Crc32.ComputeChecksum((nint)p, (uint)data.Length));
            Assert.Equal(0xFFFFFFFFu, Crc32.ComputeCrc32((nint)p, 0));
            Assert.Equal(0xFFFFFFFFu, Crc32.ComputeChecksum((nint)p, 0));
        }
    }

    [Fact]
    public void Rc4Cipher_KnownPairAndRoundTrip()
    {
        var key = Encoding.ASCII.GetBytes("Key");
        var plain = Encoding.ASCII.GetBytes("Plaintext");
        var cipher = new Rc4Cipher(key).CryptBytes(plain);
        Assert.Equal("BBF316E8D940AF0AD3", BitConverter.ToString(cipher).Replace("-", ""));
        var rc4 = new Rc4Cipher(key);
        Assert.Equal(plain, rc4.CryptBytes(rc4.CryptBytes(plain)));
    }

    [Fact]
    public void XorShiftGenerator_StateCarriesBetweenCalls()
    {
        var generator = new XorShiftGenerator();
        Assert.Equal(3074256809u, generator.NextValue(0));
        Assert.Equal(696957810u, generator.NextValue(0));
    }

    [Fact]
    public void ShellCommandRunner_ReturnsStdoutOnSuccessAndStderrOnFailure()
    {
        var ok = ShellCommandRunner.RunCommand("/bin/sh", "-c \"echo out; echo err 1>&2\"");
        Assert.Equal("Command executed successfully.\nOutput:\nout\n", ok);
        var failed = ShellCommandRunner.RunCommand("/bin/sh", "-c \"echo out; echo err 1>&2; exit 3\"");
        Assert.Equal("Command execution failed.\nError:\nerr\n", failed);
    }

    [Fact]
    public void MarketItemStore_AddThenRemove()
    {
        var first = new AccountView();
        var second = new AccountView();
        MarketItemStore.AddItems([first, second]);
        MarketItemStore.RemoveItems([first]);
        Assert.DoesNotContain(first, MarketItemStore.Items);
        Assert.Contains(second, MarketItemStore.Items);
        MarketItemStore.RemoveItems([second]);
    }
}
