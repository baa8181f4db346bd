// The phone stand-in: runs the Android head (CalroRaDroid) on the Android stand-in and shows its screen as text.
// Commands come one per line on standard input; after each one the screen is printed (see Phone).
using System;
using Device;

using (var phone = new Phone())
{
    Console.WriteLine(phone.Start());
    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
        if (line.Trim().Length == 0)
            continue;
        Console.WriteLine("> " + line.Trim());
        Console.WriteLine(phone.Run(line));
    }
}
