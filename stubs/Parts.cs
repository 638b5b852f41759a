// Stand-in for the game engine's plain parts, which keep their state and draw or play nothing:
// camera, sound, particles, sprites, UI, animation, meshes, events; and for what the host or a
// device sets: screen, input, application, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }
	public enum FFTWindow { Rectangular, BlackmanHarris }
	public enum WrapMode { Default, Once, Loop, PingPong }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public TransparencySortMode transparencySortMode;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * width, c.y + (p.y / Screen.height - 0.5f) * height, c.z + p.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true here once set; in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			// The engine takes a power of two from 64 to 8192 samples; other lengths are refused.
			if (samples.Length < 64 || samples.Length > 8192 || (samples.Length & (samples.Length - 1)) != 0)
			{
				Debug.LogError("GetSpectrumData: the length must be a power of two from 64 to 8192");
				return;
			}
			// Fills zeros here, where Unity returns the spectrum of the audio being played.
			Array.Clear(samples);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
		public bool Play(string animation) => clips.ContainsKey(playing = animation);
		public bool IsPlaying(string name) => playing == name && clips.ContainsKey(name);
		public AnimationClip GetClip(string name) => clips.GetValueOrDefault(name);
	}

	public class AnimationClip : Object
	{
		public bool legacy;
		public WrapMode wrapMode;
		internal readonly List<(string, Type, string, AnimationCurve)> curves = new List<(string, Type, string, AnimationCurve)>();
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves.Add((relativePath, type, propertyName, curve));
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public struct BoneWeight
	{
		public int boneIndex0;
		public float weight0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		public BoneWeight[] boneWeights;
		public Matrix4x4[] bindposes;
		/// <summary>
		/// Does nothing here; Unity computes the normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a shader here, where Unity returns null for a name it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) => this.shader = shader;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
		public Transform[] bones;
		public Mesh sharedMesh;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>HOST: the pointer, whether its button is held, and the touches.</summary>
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static readonly List<Touch> touches = new List<Touch>();
		/// <summary>
		/// Only button 0 is tracked here; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseDown;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Application
	{
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistent-data")).FullName;
		/// <summary>HOST: the last address opened.</summary>
		public static string lastURL;
		public static void OpenURL(string url) => Debug.Log("Open URL: " + (lastURL = url));
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public float fillAmount = 1;
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() => calls.ForEach(c => c());
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0) => calls.ForEach(c => c(arg0));
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAs : Attribute { public FormerlySerializedAs(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static string active = "", pending;
		/// <summary>HOST: raised when a scene has loaded, for the host to build its objects.</summary>
		public static event Action<Scene> sceneLoaded;
		public static void LoadScene(string sceneName) => pending = sceneName;
		public static Scene GetActiveScene() => new Scene { name = active };

		internal static void Apply()
		{
			if (pending == null) return;
			foreach (var g in Engine.Live().Where(g => g.transform.parent == null && !g.kept)) Engine.Kill(g);
			active = pending;
			pending = null;
			sceneLoaded?.Invoke(GetActiveScene());
		}

		internal static void Reset()
		{
			active = "";
			pending = null;
			sceneLoaded = null;
		}
	}
}
