using System;
using System.IO;
using TORLAREL;

// A calling program's part: read a model folder and write its SIM model file.
// Usage: ReadModel.exe <model folder> <output file>
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: ReadModel.exe <model folder> <output file>");
            return 2;
        }
        try
        {
            var reader = new ReadYJK(args[0], args[1]);
            reader.ReadYJKFile();
            reader.WriteSIM();
            Console.WriteLine("wrote " + args[1] + " (" + new FileInfo(args[1]).Length + " bytes)");
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("stopped: " + e);
            return 1;
        }
    }
}
