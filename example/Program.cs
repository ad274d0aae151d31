using UnityEngine;

// The start: reads the player's commands from standard input until its end or Application.Quit.
Player player = new Player();
string line;
while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
    player.Run(line);
