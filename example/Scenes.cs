// The host's part that Unity's editor does: the Menu and Game scenes, built in code and wired
// as the inspector would, with blank placeholders for art and sound.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Menu()
    {
        GameObject music = new GameObject("MusicManager");
        MusicManager manager = music.AddComponent<MusicManager>();
        // The first AudioSource added prints as index 0 when it plays, so mAudio is source 0 and
        // mSfx is source 1. The tests match on these indices.
        manager.mAudio = music.AddComponent<AudioSource>();
        manager.mSfx = music.AddComponent<AudioSource>();
        // Clips names each placeholder by its index, "music 0" through "sound 11", which are the
        // names the tests listen for.
        manager.mMusic = Clips("music", 2);
        manager.mSound = Clips("sound", 12);
        HudController hud = new GameObject("Canvas").AddComponent<HudController>();
        hud.panelAnim = Animated("panelAnim");
        hud.PanelCredits = new GameObject("PanelCredits");
        hud.pAnim = new GameObject("pAnim");
        Common();
    }

    public static void Game()
    {
        GameObject body = new GameObject("GameManager");
        GameManager game = body.AddComponent<GameManager>();
        PauseController pause = body.AddComponent<PauseController>();
        // The value 20 matches the "wait 20" after which a test expects a second slime; another
        // test lowers it to 1.
        game.SpawnDelay = 20;
        // The blue prefab comes first; the tests expect a blue slime alone right after the game
        // starts.
        game.modeloCreep = new Creep[] { Slime(TipoCreep.Blue), Slime(TipoCreep.Red), Slime(TipoCreep.Yellow) };
        game.hudAnim = Animated("hudAnim");
        game.buttonAnim = Animated("buttonAnim");
        game.avatarAnim = Animated("avatarAnim");
        game.FP_Vivos = Label("FP_Vivos");
        game.FP_NoVivos = Label("FP_NoVivos");
        game.HUD_dias = Label("HUD_dias");
        game.HUD_Fruits = Label("HUD_Fruits");
        game.HUD_Deads = Label("HUD_Deads");
        game.HUD_Health = Bar("HUD_Health");
        game.HUD_Hunger = Bar("HUD_Hunger");
        game.HUD_Energy = Bar("HUD_Energy");
        pause.PausePanel = new GameObject("PausePanel");
        pause.startAnim = Animated("StartPanel");
        // The start panel's object is the one holding startAnim, so deactivating the panel also
        // stops that Animator's object from getting messages.
        pause.StartPanel = pause.startAnim.gameObject;
        pause.Grid = new GameObject("Grid");
        pause.Grid.AddComponent<DrawGrid>();
        pause.FinalPanel = Animated("FinalPanel");
        pause.panelAnim = Animated("panelAnim");
        // Fondo sits at z 1, behind the z-0 slimes and player, and Click prefers the lowest z, so
        // a slime over the board takes the click. Its 5x5 box covers world x and y from -2.5 to
        // 2.5, which is pixels 150 to 650 across and 50 to 550 up.
        GameObject fondo = Placed("Fondo", 0, 0, 1);
        fondo.AddComponent<Fondo>();
        fondo.AddComponent<BoxCollider>().size = new Vector3(5, 5, 0);
        for (int i = 0; i < 3; i++)
        {
            // The path tiles have no collider, so clicks pass through them.
            PathRandom path = Placed("Path" + i, i - 1, -2, 2).AddComponent<PathRandom>();
            path.sprite = path.gameObject.AddComponent<SpriteRenderer>();
            path.mSprite = new Sprite[] { new Sprite { name = "path 0" }, new Sprite { name = "path 1" }, new Sprite { name = "path 2" } };
        }
        // At (3.5, 2.5) the player's 1x1 box covers pixel (750, 550) and lies outside Fondo's box,
        // so "click 750 550" reaches only the player.
        PlayerController player = Placed("Player", 3.5f, 2.5f, 0).AddComponent<PlayerController>();
        player.speed = 2;
        player.gameObject.AddComponent<BoxCollider>();
        // Point is a prefab built outside the scene; the tests find its copies as "Point(Clone)".
        player.point = new GameObject("Point", false);
        player.point.AddComponent<PointController>();
        Common();
    }

    static void Common()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Placed("Main Camera", 0, 0, -10).AddComponent<Camera>();
    }

    // A slime prefab: outside the scene, with its Animator and a 1x1 collider.
    static Creep Slime(TipoCreep type)
    {
        // A slime prefab is built outside the scene, so it gets no frames. Instantiate copies its
        // public fields, so each clone starts with these values and a name such as "Blue(Clone)".
        GameObject body = new GameObject(type.ToString(), false);
        Creep creep = body.AddComponent<Creep>();
        body.AddComponent<Animator>();
        body.AddComponent<BoxCollider>();
        creep.mType = type;
        creep.speed = 2;
        creep.pacience = 10;
        creep.HumbralDeSalud = 0;
        creep.HumbralDeHambre = 30;
        creep.HumbralDeEnergia = 30;
        return creep;
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
            clips[i] = new AudioClip { name = name + " " + i };
        return clips;
    }

    static GameObject Placed(string name, float x, float y, float z)
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector3(x, y, z);
        return body;
    }

    static Animator Animated(string name)
    {
        return new GameObject(name).AddComponent<Animator>();
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static Slider Bar(string name)
    {
        return new GameObject(name).AddComponent<Slider>();
    }
}
