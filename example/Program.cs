/*
 * Reads input lines until standard input ends, steps the level through each one, and prints a
 * single status line after it. That line gives the player, camera, dialogue, altar, life essence,
 * wall, plant and music state.
 */
using System;
using System.Linq;
using UnityEngine;

// The host: builds the level, runs the frames each input line asks for, and prints what the screen would show.
Level level = new Level();
string line;
while ((line = Console.ReadLine()) != null) {
    level.Run(line);
    Console.WriteLine(Status(level));
}

static string Status(Level _level){
    // This reads activeInHierarchy, so an object under a hidden parent also prints as hidden.
    static string Shown(GameObject _shown) => _shown.activeInHierarchy ? "shown" : "hidden";
    PlayerController p = _level.player;
    // Trees are counted by the "(Clone)" suffix that Instantiate adds. Music prints blank until
    // WeloveAudioPlayer's Awake has run on some line's first frame.
    return $"player {p.transform.position} velocity {p.GetComponent<Rigidbody>().velocity} {p.GetComponent<Animator>().state} pose {p.playerSpriteRend.sprite.name} facing {p.playerSpriteObj.localEulerAngles.y:0}"
        + $" | camera {p.playerCameraPivot.localEulerAngles.y:0} | icon {Shown(_level.character.interactableUIIcon)}"
        + $" | dialogue {Shown(_level.dialogueManager.dialogueBox)} \"{_level.dialogueManager.dialogueTextBox.text}\""
        + $" | altar \"{_level.altar.displayText.text}\" {Shown(_level.altar.displayText.gameObject)}, barrier {Shown(_level.altar.unlockAreaPiece)}, orb {Shown(_level.altar.orbDisplay)}"
        + $" | life essence {_level.stats.LifeEssence:0.00} bar {_level.uiManager.lifeEssenceBar.localScale.x:0.00} | spell {_level.spells.spellCastIndex}"
        + $" | wall alpha {_level.wall.material.color.a:0.0} | plants from seeds {EngineLoop.scene.Count(o => o.name == "Tree(Clone)")}"
        + $" | music {WeloveAudioPlayer.Instance?.activePage}";
}
