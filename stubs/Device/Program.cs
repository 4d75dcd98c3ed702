// Stand-in for the phone: README's start command runs this. It shows the screen after launch and
// after each typed command, until `quit`, the end of input, or the app closing.
using System;
using TestKnit.Device;

var phone = Phone.Launch();
Console.Write(phone.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length == 0) continue;
    Console.WriteLine($"> {line}");
    var error = phone.Do(line);
    if (error != null) Console.WriteLine($"!! {error}");
    if (phone.IsClosed)
    {
        Console.WriteLine("(the app closed)");
        break;
    }
    Console.Write(phone.Screen());
}
