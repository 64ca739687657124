// Does the Unity host's part for the title screen and the first level through the stand-in: builds
// the objects that these scenes would hold, attaches the game's scripts, steps frames, sets input and
// reports contacts as they come when a person plays. Every result printed is the scripts' own.
using UnityEngine;

var colourNames = new Dictionary<Color, string>
{
    [Color.cyan] = "cyan", [Color.white] = "white", [Color.green] = "green", [Color.yellow] = "yellow",
};

// The title screen.
Host.Open(0);
var title = new GameObject("Titulo");
title.AddComponent<AudioSource>();
title.AddComponent<StartGame>();
Host.Step();
Console.WriteLine($"Title: music playing: {title.GetComponent<AudioSource>().isPlaying}");
Host.PressKey(KeyCode.Return);
Host.Step();
Console.WriteLine($"Title: Return asks for {Application.loadedLevelName}");

// Nivel1, the second scene of the build list: the colour boxes.
Host.Open(1);
GameObject Solid(string name, float x, float y)
{
    var o = new GameObject(name);
    o.AddComponent<Collider2D>();
    o.transform.position = new Vector3(x, y, 0);
    return o;
}
Solid("Suelo", 0, -1).layer = 8;
var player = Solid("PersonajeDefinitivo", 0, 0);
player.tag = "Player";
player.AddComponent<Rigidbody2D>();
player.AddComponent<Animator>();
var feet = new GameObject("ComprobarSuelo");
feet.transform.position = new Vector3(0, -0.8f, 0);
var control = player.AddComponent<ControlPersonaje>();
control.comprobarsuelo = feet.transform;
control.mascarasuelo = 1 << 8;
var head = Solid("choque", 0, 0.5f);
head.transform.parent = player.transform;

var boxes = new GameObject[3];
for (int i = 0; i < 3; i++)
{
    boxes[i] = Solid("caja" + (i + 1), 2 * i, 2);
    boxes[i].AddComponent<Renderer>();
    boxes[i].AddComponent<CajaColores>();
}
var controlBoxes = new GameObject("ControlBoxes");
var cb = controlBoxes.AddComponent<ControlBoxes>();
(cb.caja1, cb.caja2, cb.caja3) = (boxes[0], boxes[1], boxes[2]);
var exit = Solid("CerradoDer", 6, 0);
exit.AddComponent<Renderer>();
exit.AddComponent<AudioSource>().clip = AudioClip.Create("puerta", 22050, 1, 44100, false);
exit.AddComponent<PasarNivel>().gc = controlBoxes;

Host.SetAxis("Horizontal", 1);
Host.Step();
Host.Step();
var v = player.rigidbody2D.velocity;
Console.WriteLine($"Nivel1: running right, velocity ({v.x}, {v.y})");
Host.ReleaseButton("Jump");
Host.Step();
v = player.rigidbody2D.velocity;
Console.WriteLine($"Nivel1: jump, velocity ({v.x}, {v.y})");
Host.SetAxis("Horizontal", 0);

foreach (var box in boxes)
{
    var colour = box.renderer.material;
    Console.WriteLine($"{box.name} is {colourNames[colour.color]}");
    while (colour.color != Color.yellow)
    {
        Host.Contact(head, box);
        Console.WriteLine($"{box.name}, hit from below: {colourNames[colour.color]}");
    }
}
head.transform.position = new Vector3(0, 3, 0);
Host.Contact(head, boxes[0]);
Console.WriteLine($"caja1, hit from above: {colourNames[boxes[0].renderer.material.color]}");

Host.Step();
Console.WriteLine($"Nivel1: solved {cb.fin}, exit closed: {exit.renderer.enabled}");
Host.Contact(player, exit);
Console.WriteLine($"Nivel1: exit sound playing: {exit.GetComponent<AudioSource>().isPlaying}");
while (Host.LoadsAsked == 0) Host.Step();
Console.WriteLine($"Nivel1: once its sound has played, the exit asks for level {Application.loadedLevel}");
