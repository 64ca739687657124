/*
 * Drives the game's scripts through Host the way Unity would: each test starts from an empty scene
 * 2, builds the named objects the scripts look up, then moves time on with Host.Step, sets axes,
 * buttons and keys, and reports contacts with Host.Contact. Results are read back from component
 * state, Application.loadedLevel or loadedLevelName, and Host.LoadsAsked. Host keeps its objects,
 * Invokes, input and pending load in static fields, so each test depends on Host.Open clearing
 * them first and on tests not running in parallel. The helpers build players, exits that hold a
 * 1-second clip, and hits from a given side.
 */
using UnityEngine;
using Xunit;

// The stand-in's host state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens scene 2 and builds there the objects that the scripts look up, then steps frames,
/// sets input and reports contacts as Unity would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test: it empties the
    /// scene and sets loadedLevel to 2, which is why a restart is checked as level 2.
    /// </summary>
    public GameTests() => Host.Open(2);

    /// <summary>
    /// Host.Contact reads the enabled flag of both objects' colliders without a null check, so
    /// every object that takes part in a contact is given a collider here; it starts as a
    /// non-trigger, so contacts between two of these are collisions.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        o.AddComponent<Collider2D>();
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Player(string name = "PersonajeDefinitivo", float x = 0, float y = 0)
    {
        var player = Obj(name, x, y);
        player.tag = "Player";
        return player;
    }

    /// <summary>An object with a renderer and a source holding a 1-second clip, named as the exits are.</summary>
    static GameObject Sounding(string name = "CerradoDer")
    {
        var o = Obj(name);
        o.AddComponent<Renderer>();
        // 44100 samples at 44100 Hz gives a length of 1 second, the length that LoadsAfterClip's
        // 0.9 s and 1.1 s totals fall on either side of.
        o.AddComponent<AudioSource>().clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return o;
    }

    /// <summary>
    /// The hitter is a new object at the box's x, dy units above it (dy &gt; 0) or below it (dy
    /// &lt; 0); the contact is sent at once, with no Step between.
    /// </summary>
    static void Hit(GameObject box, string by, float dy)
    {
        var p = box.transform.position;
        Host.Contact(Obj(by, p.x, p.y + dy), box);
    }

    /// <summary>
    /// The hitter is named "choque", like the head collider in Program, and sits one unit below the
    /// box.
    /// </summary>
    static void HitFromBelow(GameObject box) => Hit(box, "choque", -1);

    /// <summary>The source plays, and the level is asked for once its clip has played, not before.</summary>
    static void LoadsAfterClip(GameObject source, int level)
    {
        // This is checked before any Step, so the sound must already have started in Awake, which
        // AddComponent runs, or in the contact itself.
        Assert.True(source.GetComponent<AudioSource>().isPlaying);
        // A load asked for during a Step only counts in LoadsAsked; it is applied at the end of
        // that Step. After 0.9 s none may have been asked for.
        Host.Step(0.9f);
        Assert.Equal(0, Host.LoadsAsked);
        // Time is now 1.1 s on, past the 1-second clip. The load also destroys every object, so
        // nothing built before can be used after this.
        Host.Step(0.2f);
        Assert.Equal(1, Host.LoadsAsked);
        Assert.Equal(level, Application.loadedLevel);
    }

    static void TouchExitAndLeave(GameObject exit, int level)
    {
        // A fresh player at the origin; Contact ignores positions, so only the player's tag and
        // collider matter here.
        Host.Contact(Player(), exit);
        LoadsAfterClip(exit, level);
    }

    [Fact]
    public void TitlePlaysMusicAndReturnAsksForNivel1()
    {
        var title = new GameObject("Titulo");
        title.AddComponent<AudioSource>();
        title.AddComponent<StartGame>();
        // The first Step runs Start; no script gets Start before a Step.
        Host.Step();
        Assert.True(title.GetComponent<AudioSource>().isPlaying);
        // The key is added to keysDown before the Step that reads it and is cleared at the end of
        // that Step.
        Host.PressKey(KeyCode.Return);
        Host.Step();
        Assert.Equal("Nivel1", Application.loadedLevelName);
    }

    /// <summary>A player whose ground probe lies over a ground object on this layer; layer 8 is ground.</summary>
    static GameObject Runner(int groundLayer)
    {
        // The ground lies 0.3 below the probe, which stays at the origin because "Pies" is given
        // no position.
        Obj("Suelo", 0, -0.3f).layer = groundLayer;
        var player = Player();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var control = player.AddComponent<ControlPersonaje>();
        control.comprobarsuelo = new GameObject("Pies").transform;
        // The mask is 1 << 8 = 256. With groundLayer 8, 256 & (1 << 8) is non-zero and the ground
        // is found; with groundLayer 0, 256 & 1 is 0 and the player counts as off the ground. The
        // player's own collider is on layer 0, so the mask skips it.
        control.mascarasuelo = 1 << 8;
        return player;
    }

    [Fact]
    public void PlayerRunsJumpsAndAnimates()
    {
        var player = Runner(8);
        Host.SetAxis("Horizontal", 1);
        Host.Step();
        Host.Step();
        Assert.Equal(5f, player.rigidbody2D.velocity.x);
        // The jump is sent as a button-up for the next Step, not a button-down.
        Host.ReleaseButton("Jump");
        Host.Step();
        Assert.Equal(10f, player.rigidbody2D.velocity.y);
        var animator = player.GetComponent<Animator>();
        Assert.True(animator.GetBool("EstaCorriendo"));
        Assert.Equal(5f, animator.GetFloat("VelX"));
        Assert.True(animator.GetBool("EstaEnElSuelo"));
    }

    [Fact]
    public void NoJumpOffTheGround()
    {
        var player = Runner(0);
        Host.ReleaseButton("Jump");
        Host.Step();
        Assert.Equal(0f, player.rigidbody2D.velocity.y);
        Assert.False(player.GetComponent<Animator>().GetBool("EstaEnElSuelo"));
    }

    [Fact]
    public void ThreeYellowBoxesOpenTheExit()
    {
        var boxes = new[] { Obj("caja1", 0, 1), Obj("caja2", 2, 1), Obj("caja3", 4, 1) };
        foreach (var box in boxes)
        {
            box.AddComponent<Renderer>();
            box.AddComponent<CajaColores>();
        }
        var controller = new GameObject("ControlBoxes").AddComponent<ControlBoxes>();
        (controller.caja1, controller.caja2, controller.caja3) = (boxes[0], boxes[1], boxes[2]);
        var exit = Sounding();
        exit.AddComponent<PasarNivel>().gc = controller.gameObject;
        // Start runs on this Step, and after it the test expects the first box to be cyan.
        Host.Step();
        Assert.Equal(Color.cyan, boxes[0].renderer.material.color);
        // Four hits from below take the first box from cyan through white, green and yellow and
        // back to cyan, so a fifth colour state never appears.
        foreach (var next in new[] { Color.white, Color.green, Color.yellow, Color.cyan })
        {
            HitFromBelow(boxes[0]);
            Assert.Equal(next, boxes[0].renderer.material.color);
        }
        Assert.False(controller.fin);
        foreach (var box in boxes)
            for (int i = 0; i < 3; i++) HitFromBelow(box);
        // A Step is needed before fin can change, because contacts alone run no Update.
        Host.Step();
        Assert.True(controller.fin);
        Assert.False(exit.renderer.enabled);
        TouchExitAndLeave(exit, 3);
    }

    [Fact]
    public void HitsFromAboveOrNotByTheHeadChangeNoBox()
    {
        Sounding().AddComponent<LevelPass3>();
        var colours = Obj("caja", 0, 1);
        colours.AddComponent<Renderer>();
        colours.AddComponent<CajaColores>();
        var breakable = Obj("bloque3", 2, 1);
        breakable.AddComponent<Bloque3>();
        var breakable6 = Obj("bloque6", 4, 1);
        breakable6.AddComponent<Bloque6>();
        Host.Step();
        foreach (var box in new[] { colours, breakable, breakable6 })
        {
            // A head hit from above and a hit from below by an object with another name must both
            // leave all three boxes as they were.
            Hit(box, "choque", 1);
            Hit(box, "mano", -1);
        }
        Assert.Equal(Color.cyan, colours.renderer.material.color);
        // The implicit bool is false once Destroy has run, so true here means the block was not
        // destroyed.
        Assert.True(breakable);
        Assert.True(breakable6);
    }

    static GameObject Block(float x)
    {
        var parent = new GameObject("Carril");
        // The parent is given x = 5; Host keeps world positions only, so the block's x is read as
        // given.
        parent.transform.position = new Vector3(5, 0, 0);
        var block = Obj("Bloque", x, 1);
        block.transform.parent = parent.transform;
        block.AddComponent<ChocarLvl2>();
        return block;
    }

    [Fact]
    public void BlockLedAlongOpensTheExit()
    {
        var block = Block(0);
        block.AddComponent<ColisionSeguimientoBloque>();
        new GameObject("cajaMulticolor1");
        var player = Player("Personaje", -4);
        var exit = Sounding();
        exit.AddComponent<PasarNivelLvl2>().gc = block;
        Host.Step();
        Assert.True(exit.renderer.enabled);
        HitFromBelow(block);
        Host.Step();
        Assert.Equal(1f, block.transform.position.x);
        // Moving the player to x = -1 and stepping twice is expected to carry the block from x = 1
        // to x = 4.
        player.transform.position = new Vector3(-1, 0, 0);
        Host.Step();
        Host.Step();
        Assert.Equal(4f, block.transform.position.x);
        Assert.True(block.GetComponent<ChocarLvl2>().fin);
        Assert.False(exit.renderer.enabled);
        HitFromBelow(block);
        // With the player moved far off to x = -8, a hit and a Step must leave the block at 4.
        player.transform.position = new Vector3(-8, 0, 0);
        Host.Step();
        Assert.Equal(4f, block.transform.position.x);
        TouchExitAndLeave(exit, 3);
    }

    [Fact]
    public void BlockLedTooFarLeftClosesTheExitAgain()
    {
        var block = Block(4);
        var exit = Sounding();
        Host.Step();
        Assert.False(exit.renderer.enabled);
        // The block is moved straight to x = 1.9, and after one Step the exit is expected to show
        // again and fin to be false.
        block.transform.position = new Vector3(1.9f, 1, 0);
        Host.Step();
        Assert.True(exit.renderer.enabled);
        Assert.False(block.GetComponent<ChocarLvl2>().fin);
    }

    [Fact]
    public void ThreeBrokenBoxesOpenLevel3sExit()
    {
        var exit = Sounding();
        var pass = exit.AddComponent<LevelPass3>();
        foreach (var box in new[] { Obj("caja1", 0, 1), Obj("caja2", 2, 1) })
        {
            box.AddComponent<Bloque3>();
            HitFromBelow(box);
            // Bloque3 is expected to destroy the box during the contact itself, before any Step.
            Assert.False(box);
        }
        var floor = Obj("Suelo");
        var killer = Obj("CajaMatadora", 4, 1);
        killer.AddComponent<CajaMatadora3>().Target = floor;
        var player = Player(x: 4, y: 2);
        Assert.True(exit.renderer.enabled);
        Host.Contact(player, killer);
        Assert.False(killer);
        Assert.False(floor.collider2D.enabled);
        // Two boxes broken by the head plus the killer box give the count of 3.
        Assert.Equal(3, pass.cajasDestruidas);
        Assert.False(exit.renderer.enabled);

        var trap = Obj("Trampa");
        trap.collider2D.isTrigger = true;
        var falling = Obj("Caja");
        falling.AddComponent<Rigidbody2D>().isKinematic = true;
        trap.AddComponent<ActivateGravity3>().Target = falling;
        // The trap's collider is a trigger, so both sides get OnTriggerEnter2D instead of a
        // collision.
        Host.Contact(player, trap);
        Assert.False(falling.rigidbody2D.isKinematic);
        Assert.True(falling.collider2D.isTrigger);
        TouchExitAndLeave(exit, 3);
    }

    [Fact]
    public void KillerBoxReloadsWhileATriggerAndTurnsSolidBelowMinus4()
    {
        var killer = Obj("CajaMatadora");
        killer.collider2D.isTrigger = true;
        killer.AddComponent<CajaMatadora3>();
        Host.Contact(Player(), killer);
        // A killer box that is still a trigger asks for a load, and loadedLevel staying 2 means
        // the same level is loaded again.
        Host.Step();
        Assert.Equal(1, Host.LoadsAsked);
        Assert.Equal(2, Application.loadedLevel);

        // At y = -4.1 the box lies just below -4; the Step that follows runs its Start and Update.
        var fallen = Obj("CajaMatadora", 0, -4.1f);
        fallen.collider2D.isTrigger = true;
        fallen.AddComponent<CajaMatadora3>();
        Host.Step();
        Assert.False(fallen.collider2D.isTrigger);
    }

    [Fact]
    public void FourBrokenBoxesOpenLevel6sExit()
    {
        var exit = Sounding();
        exit.AddComponent<LevelPass6>();
        for (int i = 0; i < 4; i++)
        {
            // The exit must still show before each of the four hits and be hidden only after the
            // fourth.
            Assert.True(exit.renderer.enabled);
            var box = Obj("caja" + i, i, 1);
            box.AddComponent<Bloque6>();
            HitFromBelow(box);
        }
        Assert.False(exit.renderer.enabled);
        TouchExitAndLeave(exit, 3);
    }

    static GameController Cans(params int[] order)
    {
        var game = new GameObject("GameController");
        game.AddComponent<AudioSource>();
        var controller = game.AddComponent<GameController>();
        controller.risa = new GameObject("Risa").AddComponent<AudioSource>();
        controller.pared = Obj("Pared");
        controller.salida = Sounding("Salida");
        controller.salida.AddComponent<NextLevel>();
        // The Step runs GameController's Start before any can exists; each can is hit as soon as
        // it is made, in the order given.
        Host.Step();
        foreach (var number in order)
        {
            var can = Obj("bote" + number, number, 1);
            can.AddComponent<AudioSource>();
            can.AddComponent<SonidoBote>().gc = controller;
            HitFromBelow(can);
        }
        return controller;
    }

    [Fact]
    public void CansStruckInOrderOpenTheExit()
    {
        var controller = Cans(1, 2, 3, 4);
        Assert.False(controller.salida.renderer.enabled);
        // The wall must still be solid 3.9 s after the last hit and no longer solid at 4.1 s.
        Host.Step(3.9f);
        Assert.True(controller.pared.collider2D.enabled);
        Host.Step(0.2f);
        Assert.False(controller.pared.collider2D.enabled);
        TouchExitAndLeave(controller.salida, 3);
    }

    [Fact]
    public void CansInAWrongOrderLaughAndReloadTwoSecondsLater()
    {
        var controller = Cans(2, 1, 3, 4);
        Assert.True(controller.salida.renderer.enabled);
        Assert.True(controller.risa.isPlaying);
        // The laugh plays at once, and the reload must come between 1.9 s and 2.1 s later.
        Host.Step(1.9f);
        Assert.Equal(0, Host.LoadsAsked);
        Host.Step(0.2f);
        Assert.Equal(1, Host.LoadsAsked);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void AlwaysOpenExitLeaves()
    {
        var exit = Sounding();
        exit.AddComponent<NextLevel4>();
        TouchExitAndLeave(exit, 3);
    }

    [Fact]
    public void SecondTouchOfAnExitSchedulesNoSecondLoad()
    {
        var opened = new Action<GameObject>[]
        {
            exit => exit.AddComponent<LevelPass3>().cajasDestruidas = 3,
            exit =>
            {
                var gc = new GameObject("ControlBoxes");
                gc.AddComponent<ControlBoxes>().fin = true;
                exit.AddComponent<PasarNivel>().gc = gc;
            },
            exit => exit.AddComponent<NextLevel4>(),
            exit => exit.AddComponent<Teleport>(),
        };
        foreach (var open in opened)
        {
            // Each case opens scene 2 again, so LoadsAsked starts from 0. Two touches followed by
            // 1.1 s must count exactly one load.
            Host.Open(2);
            var exit = Sounding();
            open(exit);
            var player = Player();
            Host.Step();
            Host.Contact(player, exit);
            Host.Contact(player, exit);
            Host.Step(1.1f);
            Assert.Equal(1, Host.LoadsAsked);
        }
    }

    [Fact]
    public void JumpPressHidesTheBoxAndRemovesTheFloor()
    {
        var box = Obj("CajaInvisible");
        box.AddComponent<Renderer>();
        box.AddComponent<CajaInvisible>();
        var floor = new GameObject("Suelo");
        floor.AddComponent<Quitarsuelo>();
        Host.Step();
        Assert.True(box.renderer.enabled);
        Assert.True(floor);
        // The press goes into buttonsDown for the next Step only.
        Host.PressButton("Jump");
        Host.Step();
        Assert.False(box.renderer.enabled);
        Assert.True(box.collider2D.enabled);
        Assert.False(floor);
    }

    [Fact]
    public void TrapsRestartTheLevel()
    {
        var door = Obj("Puerta");
        door.collider2D.isTrigger = true;
        door.AddComponent<DoorReset>();
        Host.Contact(Player(), door);
        Host.Step();
        Assert.Equal(1, Host.LoadsAsked);
        Assert.Equal(2, Application.loadedLevel);

        Host.Open(2);
        var teleport = Sounding("Teleport");
        teleport.AddComponent<Teleport>();
        TouchExitAndLeave(teleport, 2);
    }

    [Fact]
    public void GameOverPlaysItsClipThenAsksForTheFirstScene()
    {
        var screen = Sounding("GameOver");
        screen.AddComponent<GameOver>();
        LoadsAfterClip(screen, 0);
    }

    [Fact]
    public void CreditsOnCAndBackToTheFirstSceneOnAnyKey()
    {
        new GameObject("Menu").AddComponent<IrCreditos>();
        Host.PressKey(KeyCode.C);
        Host.Step();
        Assert.Equal("Creditos", Application.loadedLevelName);
        new GameObject("Creditos").AddComponent<EndCredits>();
        // LoadLevel by name leaves loadedLevel as it was, so it stays at Open's 2 unless a load by
        // index happens. The name load's Step destroyed the menu, so the credits object is built
        // afresh.
        Host.Step();
        Assert.Equal(2, Application.loadedLevel);
        Host.PressKey(KeyCode.Return);
        Host.Step();
        Assert.Equal(0, Application.loadedLevel);
    }
}
