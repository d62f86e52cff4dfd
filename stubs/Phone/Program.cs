// Stand-in of the phone: runs the app and shows its screen as text. Each line of input is a touch or a key:
// tap NAME, type NAME TEXT, back, or an empty line to look again; a message box takes the next line as its answer.
using System;
using System.Diagnostics;
using WindowsPhone;

Phone.Start(new _2012.App());
Console.WriteLine(Phone.Screen());
var clock = Stopwatch.StartNew();
var last = TimeSpan.Zero;
string line;
while ((line = Console.ReadLine()) != null)
{
    Phone.Wait(clock.Elapsed - last);
    last = clock.Elapsed;
    var words = line.Trim().Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "tap":
                Phone.Tap(words[1]);
                break;
            case "type":
                Phone.Type(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "back":
                Phone.Back();
                break;
            case "":
                break;
            default:
                Console.WriteLine("tap NAME, type NAME TEXT, back, or an empty line");
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
    Console.WriteLine(Phone.Screen());
}
