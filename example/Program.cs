// Plays Unity's part for the game's scripts: builds the level's scene from the real classes on the
// UnityEngine stand-in, then feeds the player's input, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.Accesories;
using Assets.Scripts.Core.EventController;
using Assets.Scripts.Core.EventController.Events;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;
using Object = UnityEngine.Object;

// Invariant culture makes float.Parse read the commands' numbers with a dot, and makes the printed
// "0.##" formats use one, whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// The optional first argument sets the level's ground; without one it is 0, and a non-number makes
// int.Parse throw.
LevelSettings.Ground = args.Length > 0 ? int.Parse(args[0]) : 0;
// Static, so it is set before any frame; GameManager.UpdateMana shows it in the label.
PrefabController.CurrentMana = 100;

var camera = new GameObject("Main Camera").AddComponent<Camera>();
// With the default orthographicSize of 5, the 1920 pixels span 10 world units, 192 pixels a unit,
// and the camera's position sits at screen (540, 960); screen (540, 1152) maps to world (0, 1).
camera.pixelWidth = 1080;
camera.pixelHeight = 1920;
camera.transform.position = new Vector3(0, 0, -10);

// Its Awake, and so the singleton, runs at the first PlayFrame, not here.
var manager = new GameObject("GameManager").AddComponent<GameManager>();
manager.ManaText = new GameObject("ManaText").AddComponent<Text>();

var ground = new GameObject("Ground").AddComponent<Ground>();
ground.GroundSprites = new[] { "Grass", "Sand", "Snow" }.Select(name => new Sprite { name = name }).ToList();
ground.GroundObjects = Enumerable.Range(1, 3).Select(i => new GameObject("Ground" + i)).ToList();
ground.GroundObjects.ForEach(groundObject => groundObject.AddComponent<SpriteRenderer>());

var light = new GameObject("LightRender");
light.AddComponent<UILineRenderer>();
var line = light.AddComponent<LineRenderer>();
// The line starts with one point; the status line's lightning count shows it, and a count above 1
// means points were added.
line.positionCount = 1;

var spawner = new GameObject("ShellSpawner").AddComponent<ShellSpawner>();
// Under this camera, world (0, -4) is screen (540, 192): 4 × 192 pixels below the centre at 960.
spawner.transform.position = new Vector3(0, -4, 0);
spawner.Circle = new GameObject("Circle");
// The two prefabs differ only in name and LightMinionsDamageCount; the spawner picks the special
// one while CurrentSpecialShell is above 0.
spawner.ShellPrefab = ShellPrefab("Shell", 0);
spawner.SpecialShellPrefab = ShellPrefab("SpecialShell", 1);

var panel = new GameObject("NewEnemyPanel").AddComponent<NewEnemyPanelShowing>();
panel.ImageEnemySprite = new GameObject("EnemyImage").AddComponent<Image>();
// The six texts keep this order, which is also the order the enemy command prints them in.
Text[] texts = Enumerable.Range(0, 6).Select(i => new GameObject().AddComponent<Text>()).ToArray();
(panel.TextViewAboutEnemy, panel.TextViewEnemyHealth, panel.TextViewEnemyAttack, panel.TextViewEnemySpeed,
    panel.TextViewEnemyMoney, panel.TextViewEnemyArmor) = (texts[0], texts[1], texts[2], texts[3], texts[4], texts[5]);

// The last shell known to be fired, set by Frame or by aim; a hit before either throws, as it is
// still null.
ShellController fired = null;
// The first frame runs every Awake and Start and one Update, so the spawner has provided its first
// shell before anything is printed.
Frame();
Console.WriteLine("ground: " + string.Join(" ", ground.GroundObjects.Select(g => g.GetComponent<SpriteRenderer>().sprite.name)));

string input;
while ((input = Console.ReadLine()) != null)
{
    // Runs of spaces count as one; a blank line gives no words and is skipped without a frame.
    string[] word = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0)
        continue;
    // Parses word i as a float; a missing word throws IndexOutOfRangeException.
    float Number(int i) => float.Parse(word[i]);
    switch (word[0])
    {
        // down and move both set the finger's screen position and hold it; only down marks a
        // press, which PlayFrame clears after that one frame.
        case "down":
        case "move":
            Input.mousePosition = new Vector3(Number(1), Number(2));
            Input.held = true;
            Input.pressed = word[0] == "down";
            Frame();
            break;
        case "up":
            Input.held = false;
            Frame();
            break;
        case "wait":
            // Seconds become frames at 0.02 s each, so wait 1 plays 50 frames and wait 0.5 plays
            // 25.
            for (int i = 0; i < Math.Round(Number(1) / Time.deltaTime); i++)
                Frame();
            break;
        // level and special only set spawner fields and play no frame; they shape the next shell
        // the spawner makes, not the current one.
        case "level": spawner.ShellLevel = int.Parse(word[1]); break;
        case "special": spawner.CurrentSpecialShell = int.Parse(word[1]); break;
        case "enemy":
            var enemy = new GameObject(word[1]).AddComponent<Enemy>();
            enemy.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = word[1] };
            (enemy.Health, enemy.Damage, enemy.ConstantDownSpeed, enemy.Money, enemy.Armor) =
                (Number(2), Number(3), Number(4), int.Parse(word[5]), Number(6));
            // Show fills the panel from the enemy; the printed line is the image's sprite name,
            // then the six texts, and continue skips the status line.
            panel.Show(enemy);
            Console.WriteLine(panel.ImageEnemySprite.sprite.name + ": " + string.Join(" ", texts.Select(t => t.text)));
            continue;
        case "hit":
            // The trigger is called directly on the fired shell, with a fresh collider whose
            // object carries the given tag; no frame is played.
            fired.OnTriggerEnter2D(new GameObject { tag = word[1] }.AddComponent<Collider2D>());
            break;
        case "aim":
            // The current shell becomes fired before ShootToPoint, whose numbers are world
            // coordinates passed as they are, not screen pixels.
            fired = spawner.CurrentShell;
            fired.ShootToPoint(new Vector3(Number(1), Number(2)));
            break;
        // Any other word gets "Game" appended and is parsed ignoring case, so pause raises
        // PauseGame; an unknown word throws ArgumentException.
        default: GameEventController.Raise(Enum.Parse<GameEvent>(word[0] + "Game", true)); break;
    }
    // After every command but enemy: the current shell, the fired shell's velocity and whether it
    // is still in the scene, then the mana label, no-miss flag, special count, circle state and
    // lightning point count.
    var shell = spawner.CurrentShell;
    Console.WriteLine((shell == null ? "shell none" : $"shell {shell.gameObject.name} {Show(shell.transform.position)} z {shell.transform.eulerAngles.z:0.#} Damage {shell.GetComponent<ShellSettings>().Damage}")
        + (fired == null ? "" : $"; fired {Show(fired.GetComponent<Rigidbody2D>().velocity)} {(Object.Scene.Contains(fired.gameObject) ? "in scene" : "gone")}")
        + $"; '{manager.ManaText.text}'; no-miss {manager.AchivmentNoMissSpells}; special {spawner.CurrentSpecialShell}; circle {spawner.Circle.activeSelf}; lightning {line.positionCount}");
}

// One frame; a shell that left the spawner and stays in the scene was fired.
void Frame()
{
    // A shell that stops being current but is removed within the frame is not taken for fired,
    // since a zero-delay Destroy runs at the frame's end.
    var current = spawner.CurrentShell;
    Object.PlayFrame();
    if (current != null && current != spawner.CurrentShell && Object.Scene.Contains(current.gameObject))
        fired = current;
}

// Up to two decimals, without trailing zeros: (0.5, -4).
string Show(Vector3 v) => $"({v.x:0.##}, {v.y:0.##})";

// Builds a template for Instantiate, which copies every component but the Transform into each
// spawned shell; lightning becomes its LightMinionsDamageCount.
GameObject ShellPrefab(string name, int lightning)
{
    var shell = new GameObject(name);
    shell.AddComponent<SpriteRenderer>();
    shell.AddComponent<CircleCollider2D>();
    shell.AddComponent<Rigidbody2D>();
    shell.AddComponent<ShellSettings>().LightMinionsDamageCount = lightning;
    var controller = shell.AddComponent<ShellController>();
    controller.DistanceForDraging = 0.5f;
    controller.MaxY = 3;
    Object.Scene.Remove(shell); // a prefab is an asset, not part of the scene
    return shell;
}
