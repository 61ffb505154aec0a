// The start: loads the "Game" scene and runs the engine loop on the commands read from stdin
// (tap, click NAME, drag NAME DX, wait SECONDS, texts); end of input quits.
using System;
using System.Globalization;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Registration must come first: LoadScene finds Build by the name "Game".
GameScene.Register();
SceneManager.LoadScene("Game");
// One frame runs after loading, before any command is read.
EngineLoop.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // GameObject.Find sees only active objects, so hidden screens and prefabs cannot be targeted.
    var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    switch (words[0])
    {
        case "tap":
            // LeanTouch receives a simulated finger press. The frame at the end of the loop
            // processes it.
            LeanTouch.SimulateFingerDown(false);
            break;
        case "click":
            // Disabled or non-interactable buttons are refused. The continue skips the frame step.
            var button = target ? target.GetComponent<Button>() : null;
            if (!button || !button.enabled || !button.interactable)
            {
                Console.WriteLine("no active, interactable button " + words[1]);
                continue;
            }
            button.onClick.Invoke();
            break;
        case "drag":
            var scroll = target ? target.GetComponent<ScrollRect>() : null;
            if (!scroll)
            {
                Console.WriteLine("no active list " + words[1]);
                continue;
            }
            // The invariant culture makes "2.5" parse the same everywhere. A missing amount
            // throws.
            var dx = float.Parse(words[2], CultureInfo.InvariantCulture);
            foreach (var handler in target.GetComponents<IBeginDragHandler>())
            {
                handler.OnBeginDrag(new PointerEventData());
            }
            var position = scroll.content.localPosition;
            position.x += dx;
            scroll.content.localPosition = position;
            // The velocity assumes the move took 0.1 s: dx 50 gives 500 per second, seen by the
            // end-drag handlers.
            scroll.velocity = new Vector2(dx / 0.1f, 0);
            foreach (var handler in target.GetComponents<IEndDragHandler>())
            {
                handler.OnEndDrag(new PointerEventData());
            }
            break;
        case "wait":
            // Wait runs the engine for the given seconds itself, so continue skips the extra
            // frame.
            EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            continue;
        case "texts":
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                Console.WriteLine(text.name + ": " + text.text);
            }
            continue;
        default:
            Console.WriteLine("unknown command " + words[0]);
            continue;
    }
    // Tap, click and drag each advance exactly one frame.
    EngineLoop.Frame();
}
