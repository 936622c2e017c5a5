using System;
using System.Globalization;
using System.Linq;

// Writes the values given on the command line to entries first.. of a prefix with orc_write_an,
// reads them back with orc_read_an and prints each entry with its value.
// Usage: OrcExample.exe <prefix> <first entry> <value> [value ...]
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: OrcExample <prefix> <first entry> <value> [value ...]");
            return 2;
        }
        string prefix = args[0];
        int first = int.Parse(args[1], CultureInfo.InvariantCulture);
        float[] values = args.Skip(2).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        int last = first + values.Length - 1;
        float[] read = new float[values.Length];
        int rc = orc_user.orc_write_an(prefix, first, last, values);
        if (rc == 0)
        {
            rc = orc_user.orc_read_an(prefix, first, last, read);
        }
        if (rc != 0)
        {
            Console.Error.WriteLine("orc_user failed: " + rc);
            return 1;
        }
        for (int i = 0; i < read.Length; i++)
        {
            Console.WriteLine(prefix + " " + (first + i) + ": " + read[i].ToString(CultureInfo.InvariantCulture));
        }
        return 0;
    }
}
