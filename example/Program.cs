// The host: does what the Unity player and a player's fingers do, and no more. It loads scene "Preloader"
// through the engine stand-in, runs frames, and reads commands from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	private static EventManager _events;

	public static int Main() {
		Engine.FrameStarting += _WatchStates;
		Engine.LoadScene("Preloader");
		Engine.Step();
		string line;
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || words[0].StartsWith("#")) {
				continue;
			}
			if(words[0] == "quit") {
				break;
			}
			try {
				_Run(words);
			}
			catch(Exception e) {
				Console.WriteLine("input error: " + e.Message);
			}
		}
		Engine.Quit();
		return 0;
	}

	private static float _Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static void _Run(string[] words) {
		switch(words[0]) {
			case "wait":
				Engine.RunSeconds(_Number(words[1]));
				break;
			case "tap":
				FingerGestures.Tap(new Vector2(_Number(words[1]), _Number(words[2])));
				Engine.Step();
				break;
			case "swipe":
				FingerGestures.Swipe((FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), words[1], true));
				Engine.Step();
				break;
			case "drag":
				FingerGestures.Drag(new Vector2(_Number(words[1]), _Number(words[2])));
				Engine.Step();
				break;
			case "key":
				Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Step();
				break;
			case "click":
				GameObject button = GameObject.Find(words[1]);
				if(button == null) {
					Console.WriteLine("input error: no active object " + words[1]);
					break;
				}
				// NGUI's camera sends touches only to buttons whose collider is on
				if(button.GetComponent<Collider>() != null && !button.GetComponent<Collider>().enabled) {
					Console.WriteLine("input error: " + words[1] + " is switched off");
					break;
				}
				// a touch on an NGUI button: pressed, released, clicked
				button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Engine.Step();
				break;
			case "var":
				Console.WriteLine(words[1] + " = " + Singleton<VarManager>.Instance.GetVarGeneric(words[1]));
				break;
			case "state":
				Console.WriteLine("state = " + Singleton<StateManager>.Instance.state);
				break;
			case "brick":
				// the falling brick as the player sees it: its shape, its state (NORMAL, GOLDEN, ICE, STABILIZE), its size
				Brick brick = Singleton<BrickManager>.Instance.currentBrick;
				Console.WriteLine("brick = " + (brick == null ? "none" : brick.name + " " + brick.state + (brick.large ? " large" : "") + (brick.tiny ? " tiny" : "")));
				break;
			default:
				Console.WriteLine("input error: unknown command " + words[0]);
				break;
		}
	}

	private static void _WatchStates() {
		if(Singleton<EventManager>.exists && Singleton<EventManager>.Instance != _events) {
			_events = Singleton<EventManager>.Instance;
			_events.AddEventListener(StateEvent.CHANGE, _PrintState);
		}
	}

	private static void _PrintState(BaseEvent evt) {
		StateEvent change = (StateEvent)evt;
		Console.WriteLine("state: " + change.prevStateName + " -> " + change.stateName);
	}
}
