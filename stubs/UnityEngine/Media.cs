// Stand-in for the Unity engine's assets and their players: animators that send the events of the
// scene's clips, audio sources that print what they play, cameras that fill their target with the
// background colour (the renderer's plain stand-in), textures with real PNG output, meshes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public object parameter;
		public AnimationEvent(string functionName, object parameter = null) { this.functionName = functionName; this.parameter = parameter; }
	}

	// Moves nothing: a clip's events go to its object by SendMessage when the clip ends.
	public class Animator : Behaviour
	{
		class Clip { public float length; public AnimationEvent[] events; }
		Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		List<string> triggers = new List<string>();
		string current;
		float time;

		// What the scene's clip for a state or trigger holds: its length and its events.
		public void AddClip(string state, float length, params AnimationEvent[] events)
		{
			clips[state] = new Clip { length = length, events = events };
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = 0)
		{
			if (!enabled) return;
			current = stateName;
			time = clips.ContainsKey(stateName) ? normalizedTime * clips[stateName].length : 0;
		}
		public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }

		internal override void Tick()
		{
			if (!enabled) return;
			string trigger = triggers.FirstOrDefault(clips.ContainsKey);
			if (trigger != null) {
				triggers.Remove(trigger);
				Play(trigger);
			}
			Clip clip;
			if (current == null || !clips.TryGetValue(current, out clip)) return;
			time += Time.deltaTime;
			if (time < clip.length) return;
			current = null;
			foreach (AnimationEvent e in clip.events) SendMessage(e.functionName, e.parameter);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Playing from Play until the clip's length has passed, paused time aside; prints what it plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float left;
		bool paused;

		public bool isPlaying { get { return left > 0 && !paused; } }
		public void Play()
		{
			paused = false;
			if (clip == null) return;
			left = clip.length;
			Console.WriteLine("Sound: " + clip.name + " pitch " + pitch.ToString("0.00"));
		}
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		internal override void Tick() { if (!paused && left > 0) left -= Host.step; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get { return Host.objects.Where(o => Host.IsLive(o) && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public void Render()
		{
			if (targetTexture != null) Array.Fill(targetTexture.pixels, backgroundColor);
		}
	}

	public enum TextureFormat { ARGB32 }

	public class Texture : Object
	{
		internal Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }
		internal Texture(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height) { }

		int Index(int x, int y) { return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1); }
		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }

		// Copies a block of RenderTexture.active to (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					int sx = (int)source.x + x, sy = (int)source.y + y;
					if (sx < from.width && sy < from.height) SetPixel(destX + x, destY + y, from.pixels[sy * from.width + sx]);
				}
			}
		}
		public void Apply() { }

		// Row 0 is the bottom one, as in Unity.
		public byte[] EncodeToPNG()
		{
			var data = new byte[width * height * 4];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Color c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					data[i] = Byte(c.r); data[i + 1] = Byte(c.g); data[i + 2] = Byte(c.b); data[i + 3] = Byte(c.a);
				}
			}
			var stream = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}
		static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0, 1) * 255); }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public class Mesh : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class MeshRenderer : Behaviour
	{
		public Material sharedMaterial;
		bool ownMaterial;

		// The first read gives this renderer its own copy of the shared material, as Unity does.
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}
}
