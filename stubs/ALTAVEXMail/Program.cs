// STAND-IN for ALTAVEXMail.exe, the mail program that JalsaVan starts from its main folder to
// send a file; mail cannot be sent from here. It takes the same five arguments (the kind of
// mail, the file to attach, the transaction number, the firm name and the message) and writes
// the mail it would send into the Outbox folder beside itself, one text file a mail.
using System;
using System.IO;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 5)
        {
            Console.Error.WriteLine("ALTAVEXMail kind file transaction-no firm-name message");
            return 2;
        }
        // JalsaVan builds its paths the Windows way (main folder + "\ALTAVEXMail.exe", desktop +
        // "\" + file name): they are read that way on any system.
        string attachment = args[1].Replace('\\', Path.DirectorySeparatorChar);
        if (!File.Exists(attachment))
        {
            Console.Error.WriteLine("No file to attach: " + attachment);
            return 1;
        }
        string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
        string outbox = Path.Combine(folder, "Outbox");
        Directory.CreateDirectory(outbox);
        string mail = Path.Combine(outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt");
        File.WriteAllText(mail, "Kind: " + args[0] + Environment.NewLine
            + "From: " + args[3] + Environment.NewLine
            + "Transaction: " + args[2] + Environment.NewLine
            + "Attachment: " + attachment + " (" + new FileInfo(attachment).Length + " bytes)" + Environment.NewLine
            + Environment.NewLine + args[4] + Environment.NewLine);
        return 0;
    }
}
