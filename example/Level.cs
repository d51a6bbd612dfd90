/*
 * Builds one playable level in code: it wipes the shared scene, places every object the scripts
 * expect at fixed positions and wires their inspector fields to one another. Only Run then moves
 * time, by stepping the shared engine loop. No script's Awake or Start runs until the first frame
 * of the first line, so state those set up does not exist before then. The two plant templates sit
 * under an inactive holder, out of the loop, and are handed to the player and the seed as what
 * they spawn.
 */
using System;
using System.Globalization;
using UnityEngine;
using TMPro;

// The level that the Unity editor's scene holds, with the values its inspector holds (art left blank),
// and the host's part: input lines turned into frames of 1/60 s.
public class Level
{
    public PlayerController player;
    public PlayerStatistics stats;
    public PlayerSpellController spells;
    public DialogueInteraction character;
    public DialogueManager dialogueManager;
    public ReactToGrow[] flowers = new ReactToGrow[3];
    public KeyHolder altar;
    public AudioController audioController;
    public UIManager uiManager;
    public GameManager gameManager;
    public MeshRenderer wall;
    public SeedLogic seed;
    public SceneManagment sceneManagment;
    public GameObject tree, flower;

    public Level(){
        // Scene, input and clock are static, so without this each new Level (every test makes one)
        // would still see the previous level's objects as live.
        EngineLoop.Clear();
        Transform prefabs = Place("Prefabs", Vector3.zero).transform;
        // The holder is inactive, so its templates get no messages and Live skips them. The
        // templates themselves stay active, so a copy made with no parent is live at once.
        prefabs.gameObject.SetActive(false);
        tree = Plant("Tree", prefabs);
        flower = Plant("Flower", prefabs);

        // Rigidbody.Move stops falling bodies at a Ground-tagged collider's height, here y = 0,
        // which is where the player stands and the seed lands.
        Place("Ground", Vector3.zero).AddComponent<Collider>().gameObject.tag = "Ground";

        GameObject body = Place("Player", new Vector3(0, 0, -2));
        body.AddComponent<Rigidbody>();
        body.AddComponent<Animator>();
        PlayerInteractions interactions = body.AddComponent<PlayerInteractions>();
        interactions.detectionRadius = 1.5f;
        interactions.interactablesLayerMask = 1 << 10;
        player = body.AddComponent<PlayerController>();
        player.playerSpriteObj = Place("Sprite", Vector3.zero, body.transform).transform;
        // The sprite's 210° and the pivot's 30° are half a turn apart. The walk test expects the
        // sprite to read 30 when moving right and 210 when moving back.
        player.playerSpriteObj.localEulerAngles = new Vector3(0, 210, 0);
        player.playerSpriteRend = player.playerSpriteObj.gameObject.AddComponent<SpriteRenderer>();
        player.poses = new[] { new Sprite { name = "Front" }, new Sprite { name = "Back" } };
        player.playerSpriteRend.sprite = player.poses[0];
        player.playerCameraPivot = Place("CameraPivot", Vector3.zero, body.transform).transform;
        player.playerCameraPivot.localEulerAngles = new Vector3(0, 30, 0);
        player.treesToSpawn = new[] { tree };
        player.flowersToSpawn = new[] { flower };
        player.speed = 3;
        player.rotationSpeed = 60;
        player.jumpPower = 5;
        spells = body.AddComponent<PlayerSpellController>();
        spells.playerController = player;
        spells.currentNumberOfSpells = 2;
        spells.spellCastRadius = 2;
        spells.growthLayer = 1 << 13;
        stats = body.AddComponent<PlayerStatistics>();
        stats.maxLifeEssence = 20;

        dialogueManager = Place("DialogueManager", Vector3.zero).AddComponent<DialogueManager>();
        dialogueManager.dialogueBox = Place("DialogueBox", Vector3.zero);
        dialogueManager.dialogueTextBox = Place("DialogueText", Vector3.zero, dialogueManager.dialogueBox.transform).AddComponent<TextMeshProUGUI>();

        character = Place("Gardener", new Vector3(1.5f, 0, 2.6f)).AddComponent<DialogueInteraction>();
        character.gameObject.AddComponent<Collider>();
        character.interactableUIIcon = Place("Icon", new Vector3(1.5f, 2, 2.6f), character.transform);
        // The talk test has these typed one character a frame: "H" on the opening frame, then
        // "Hello" four frames later.
        character.interactionDialogue = new Dialogue { characterName = "Gardener", dialogueLines = new[] { "Hello there.", "Grow the three flowers." } };

        // There is one spot for each entry of flowers, and the loop reads both arrays by the same
        // index.
        Vector3[] flowerSpots = { new Vector3(3.5f, 0, 6.1f), new Vector3(4.2f, 0, 5.6f), new Vector3(2.8f, 0, 6.5f) };
        for (int i = 0; i < flowers.Length; i++) {
            flowers[i] = Place("FlowerBud", flowerSpots[i]).AddComponent<ReactToGrow>();
            flowers[i].gameObject.AddComponent<Collider>();
            flowers[i].objectToGrow = flower;
        }

        altar = Place("Altar", new Vector3(3.5f, 0, 9)).AddComponent<KeyHolder>();
        altar.glisteningSound = altar.gameObject.AddComponent<AudioSource>();
        altar.displayText = Place("AltarText", Vector3.zero).AddComponent<TextMeshProUGUI>();
        // The altar gets the very array the loop filled, so it sees the same three bud components
        // the spell grows.
        altar.totalFlowers = flowers;
        altar.unlockAreaPiece = Place("Barrier", new Vector3(3.5f, 0, 10));
        altar.orbDisplay = Place("Orb", new Vector3(3.5f, 1, 9));
        altar.orbDisplay.SetActive(false);

        audioController = Place("AudioController", Vector3.zero).AddComponent<AudioController>();
        audioController.flowerAudioSource = audioController.gameObject.AddComponent<AudioSource>();
        audioController.flowerPuffSound = new AudioClip { name = "Puff" };
        Place("WeloveAudioPlayer", Vector3.zero).AddComponent<WeloveAudioPlayer>();

        uiManager = Place("UIManager", Vector3.zero).AddComponent<UIManager>();
        uiManager.lifeEssenceBar = Place("LifeEssenceBar", Vector3.zero, uiManager.transform).transform;

        gameManager = Place("GameManager", Vector3.zero).AddComponent<GameManager>();
        gameManager.startPosition = Place("StartPosition", Vector3.zero).transform;

        wall = Place("Wall", new Vector3(1, 1, 4.5f)).AddComponent<MeshRenderer>();
        wall.gameObject.AddComponent<MaterialOpacityChange>();

        seed = Place("Seed", new Vector3(-2, 3, 0)).AddComponent<SeedLogic>();
        seed.gameObject.AddComponent<Rigidbody>();
        seed.objectToSpawn = tree;

        sceneManagment = Place("SceneManagment", Vector3.zero).AddComponent<SceneManagment>();
    }

    static GameObject Place(string _name, Vector3 _position, Transform _parent = null){
        GameObject placed = new GameObject(_name);
        placed.transform.position = _position;
        // Position is set before the parent. The stub Transform keeps position exactly as given,
        // so it acts as a world position whatever the parent is.
        placed.transform.parent = _parent;
        return placed;
    }

    static GameObject Plant(string _name, Transform _prefabs){
        GameObject plant = Place(_name, Vector3.zero, _prefabs);
        // The PlantScaler colour (0.4, 0.7, 0.3) is what the seed test compares a grown tree
        // copy's colour against.
        Place("PlantScaler", Vector3.zero, plant.transform).AddComponent<MeshRenderer>().material.color = new Color(.4f, .7f, .3f, 1);
        return plant;
    }

    // A line is "[N] [Axis=value ...] [Button ...]": N frames (1 if left out) with the axes held, the buttons pressed in the first.
    public void Run(string _line){
        int frames = 1;
        // Axes are cleared for each line, so an axis left out of a line reads 0. Buttons are only
        // added here; EngineLoop.Step clears them after its frame, so a button counts in the first
        // frame only.
        Input.axes.Clear();
        foreach (string word in _line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
            string[] axis = word.Split('=');
            // A bare number sets the frame count, and the last one wins: "12 Horizontal=1" gives
            // 12 frames with Horizontal at 1. A word with two or more '=' becomes a button, and a
            // bad number after '=' makes float.Parse throw.
            if (int.TryParse(word, out int count)) frames = count;
            else if (axis.Length == 2) Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else Input.buttons.Add(word);
        }
        // A count of 0 or less steps nothing. The axes stay set, and any buttons wait for the next
        // line's first frame.
        for (int i = 0; i < frames; i++) EngineLoop.Step(1 / 60f);
    }
}
