/*
 * ClientSession declares a hasher, a service, an identifier and an interval, and its constructor
 * hands the new instance to RecordProcessor.RunHandler together with a fixed number.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection.Emit;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SR;
using File = System.IO.File;



public class ClientSession
{
    private readonly Sha1Hasher hasher;
    private readonly fv service;
    private readonly int identifier;
    private int interval;

    public ClientSession()
    {

        new RecordProcessor().RunHandler(new object[] { this }, 1175554);

    }

}
