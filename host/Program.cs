// Starts the game at scene 0 and reads the player's commands from standard input until its end.
Player.Start();
for (string line = System.Console.ReadLine(); line != null; line = System.Console.ReadLine())
    Player.Execute(line);
