/// <summary>
/// Implements RC4: the constructor permutes a 256-byte table from the key, and CryptBytes XORs data
/// with a keystream drawn from a copy of that table, so the same call encrypts and decrypts.
/// </summary>
public class Rc4Cipher
{
    //初始化密钥数组，数组长256
    private byte[] state = new byte[256];
 
    //初始化密钥数组，生成256字节的密钥字符组
    public Rc4Cipher(byte[] Skey)//密钥
    {
        int j, len;
        for (int i = 0; i < 256; i++)
            state[i] = (byte)i;
        j = 0;
        // An empty key makes i % len throw DivideByZeroException.
        len = Skey.Length;
        for (int i = 0; i < 256; i++)
        {
            j = (byte)((Skey[i % len] + state[i] + j) % 256);
 
            byte t = state[i];
            state[i] = state[j];
            state[j] = t;
        }
    }
 
    //加密解密主算法
    //对s盒进行置换，然后形成密钥流
    public byte[] CryptBytes(byte[] data)
    {
        int W, i, j, t;
        byte t1;
        W = state.Length;
        // Working on a copy leaves state unchanged, so every call restarts the keystream from the
        // same point.
        byte[] box = new byte[W];
        for (int w = 0; w < W; w++)
        {

            //数据拷贝
            box[w] = state[w];
        }
        W = data.Length;
     byte[] b = new byte[W];
        i = 0;
        j = 0;
        for (int w = 0; w < W; w++)
        {

            //对S盒进行变换
            i = (i + 1) % 256;
            j = (byte)((j + box[i]) % 256);//j=j+s[i]
            //进行置换
            t1 = box[i];
            box[i] = box[j];
            box[j] = t1;

            //取密钥流中的第t个值与明文异或
            t = (box[i] + box[j]) % 256;
          b[w] = (byte)((data[w]) ^ box[t]);
  
}
        return b;
    }
}
