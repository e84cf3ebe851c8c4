// Starts the game: builds the scene, then passes each command typed on standard input to it and
// prints what the screen shows.
using System;

Scene scene = new Scene();
Console.Write(scene.Start());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.Write(scene.Command(line));
}
