// The start: boots the game in the console host, then turns each typed line into a press and
// prints the screen after 3 s of frames.
using System;

Scenes.Boot();
Console.Write(Scenes.Run(3));
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim() == "") continue;
    string answer = Scenes.Command(line.Trim());
    Console.Write(answer != null ? answer + "\n" : Scenes.Run(3));
}
