// Stand-in for the Unity engine: input, saved settings, scenes, log, random numbers, sound, animation and UI, as the game's scripts call them.
namespace UnityEngine {
	public enum KeyCode { Space = 32 }

	// A tap from the host is mouse button 0 and Space down, for exactly one frame.
	public static class Input {
		internal static bool tapped;

		public static bool GetMouseButtonDown(int button) => button == 0 && tapped;

		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && tapped;
	}

	// Kept in one plain file in the working folder, a key and its value a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs() => prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs().GetValueOrDefault(key);

		public static void SetInt(string key, int value) {
			Prefs()[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll() {
			prefs = new Dictionary<string, int>();
			File.Delete(file);
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Animator : Component {
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// At the next frame every object goes and the builder that the host registered under the name builds the scene.
		public static void LoadScene(string sceneName) {
			if (Engine.scenes.ContainsKey(sceneName)) Engine.next = sceneName;
			else Debug.Log($"Scene '{sceneName}' can't be loaded: no scene of that name is registered.");
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Slider : Component {
		float _value;

		public float value {
			get => _value;
			set => _value = Math.Clamp(value, 0, 1);
		}
	}

	public class Toggle : Component {
		/// <summary>
		/// Setting isOn fires no event here; Unity's Toggle sends onValueChanged.
		/// </summary>
		public bool isOn;
	}
}
