/*
 * Arguments other than pl|en and shoot|sorry exit with code 2. The handlers are attached after
 * Scene is built, because its constructor clears Engine and with it any played handler. Frames run
 * until controll.isEnding; then comes the shot, and more frames run until no coroutine waits or
 * quitting fires. Step prints a subtitle only when it has changed and is not empty.
 */
using System;
using UnityEngine;

//Runs the game in Unity's place: the story, the player's shot at the chosen gate and the ending
if (args.Length != 2 || args[0] is not ("pl" or "en") || args[1] is not ("shoot" or "sorry"))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- pl|en shoot|sorry");
    return 2;
}
Language.english = args[0] == "en";
Scene scene = new Scene();
bool quit = false;
Application.quitting += () => quit = true;
Engine.played += clip => Console.WriteLine($"[{Time.time:0.00}] sound: {clip.name}");
string shown = "";

while (!scene.controll.isEnding)
    Step();
scene.Shoot(args[1] == "shoot" ? scene.strzel : scene.przepraszam);
while (Step() > 0 && !quit) { }
if (quit)
    Console.WriteLine($"[{Time.time:0.00}] quit");
return 0;

int Step()
{
    int waiting = Engine.Frame(Scene.FrameTime);
    if (scene.subtitles.text != shown)
    {
        shown = scene.subtitles.text;
        if (shown != "")
            Console.WriteLine($"[{Time.time:0.00}] {shown}");
    }
    return waiting;
}
