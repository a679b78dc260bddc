// Stand-in for Unity's media and rendering types (UnityEngine): audio (AudioClip, AudioListener, AudioSource),
// Animation, Camera (with a real perspective WorldToViewportPoint), renderers, materials, shaders, meshes,
// textures, sprites, particles, RenderSettings and GUILayout. Nothing is drawn or heard: each object holds
// what is set and gives it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}
	}

	public enum AudioRolloffMode
	{
		Linear = 1
	}

	public class AudioListener : Behaviour
	{
		internal AudioListener() {}
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		internal AudioSource() {}
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float maxDistance { get; set; } = 500f;
		public float pitch { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public AudioRolloffMode rolloffMode { get; set; }
		public float spatialBlend { get; set; }
		public float volume { get; set; } = 1f;

		// Set by Play, cleared by Stop (tests read it).
		internal bool playing;

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class AnimationState
	{
		internal string name;
		internal float length;
		internal bool enabled;
		float startTime;	// state time at startClock
		float startClock;	// Time.time when the state's time was last set

		internal AnimationState()
		{
		}

		public float time
		{
			get { return enabled ? startTime + (Time.time - startClock) : startTime; }
			set { startTime = value; startClock = Time.time; }
		}

		// A clip played once stops at its end.
		internal bool playing
		{
			get { return enabled && time < length; }
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class Animation : Behaviour
	{
		internal Animation() {}
		// The clips the animation holds (the host adds them: AddState(name, length in seconds)).
		internal List<AnimationState> states = new List<AnimationState>();

		// A clone's states are its own.
		internal override void Relink(Component original, Dictionary<object, object> map)
		{
			base.Relink(original, map);
			states = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)original).states)
				states.Add(s.Copy());
		}

		internal AnimationState AddState(string name, float length)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				s = new AnimationState();
				s.name = name;
				states.Add(s);
			}
			s.length = length;
			return s;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name)
						return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.playing)
						return true;
				return false;
			}
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			bool wasPlaying = s.playing;
			foreach (AnimationState o in states)
			{
				if (o != s)
				{
					o.enabled = false;
					o.time = 0f;
				}
			}
			if (!wasPlaying)
			{
				s.enabled = true;
				s.time = 0f;
			}
			return true;
		}
	}

	public class Camera : Behaviour
	{
		internal Camera() {}
		public Color backgroundColor { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public bool layerCullSpherical { get; set; }

		float[] cullDistances = new float[32];

		public float[] layerCullDistances
		{
			get { return (float[])cullDistances.Clone(); }
			set { cullDistances = (float[])value.Clone(); }
		}

		// Viewport point (0..1 across the screen, z = distance in front of the camera) of a world position,
		// seen through a perspective of fieldOfView (vertical, degrees) and the screen's aspect.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float aspect = (float)Screen.width / Screen.height;
			float h = (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
			float x = 0.5f + 0.5f * p.x / (p.z * h * aspect);
			float y = 0.5f + 0.5f * p.y / (p.z * h);
			return new Vector3(x, y, p.z);
		}
	}

	public class Shader : Object
	{
		internal Shader()
		{
		}

		internal static Dictionary<string, Color> globalColors = new Dictionary<string, Color>();
		internal static Dictionary<string, Texture> globalTextures = new Dictionary<string, Texture>();
		internal static Dictionary<string, Vector4> globalVectors = new Dictionary<string, Vector4>();

		public static void SetGlobalColor(string name, Color value)
		{
			globalColors[name] = value;
		}

		public static void SetGlobalTexture(string name, Texture value)
		{
			globalTextures[name] = value;
		}

		public static void SetGlobalVector(string name, Vector4 value)
		{
			globalVectors[name] = value;
		}
	}

	public class Material : Object
	{
		internal Shader shader;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		internal Material()
		{
			colors["_Color"] = Color.white;
		}

		public Material(Shader shader) : this()
		{
			this.shader = shader;
		}

		public Material(Material source) : this()
		{
			name = source.name;
			CopyPropertiesFromMaterial(source);
		}

		public Color color
		{
			get { return colors["_Color"]; }
			set { colors["_Color"] = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { Vector2 v; offsets.TryGetValue("_MainTex", out v); return v; }
			set { offsets["_MainTex"] = value; }
		}

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}

		public void CopyPropertiesFromMaterial(Material mat)
		{
			shader = mat.shader;
			colors = new Dictionary<string, Color>(mat.colors);
			offsets = new Dictionary<string, Vector2>(mat.offsets);
		}
	}

	public class Renderer : Component
	{
		internal Renderer() {}
		Material mat;
		bool ownMaterial;

		public bool enabled { get; set; } = true;

		// As in Unity, the first use gives the renderer a material of its own: a copy of the one it
		// shared (with its prefab or the object it was cloned from), or a new one when it had none.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					mat = mat == null ? new Material() : new Material(mat);
					ownMaterial = true;
				}
				return mat;
			}
			set { mat = value; ownMaterial = true; }
		}

		// A clone shares the material until its first use.
		internal override void Relink(Component original, Dictionary<object, object> map)
		{
			base.Relink(original, map);
			ownMaterial = false;
		}
	}

	public class MeshRenderer : Renderer
	{
		internal MeshRenderer() {}
	}

	public class Mesh : Object
	{
		internal Mesh()
		{
		}

		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		Color[] cols = new Color[0];

		public Bounds bounds { get; set; }

		// Like Unity, the arrays are handed out and taken in as copies.
		public Vector3[] vertices
		{
			get { return (Vector3[])verts.Clone(); }
			set { verts = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])norms.Clone(); }
			internal set { norms = (Vector3[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])cols.Clone(); }
			set { cols = (Color[])value.Clone(); }
		}

		public int vertexCount
		{
			get { return verts.Length; }
		}

		internal Mesh Copy()
		{
			Mesh c = new Mesh();
			c.name = name;
			c.verts = verts;
			c.norms = norms;
			c.cols = cols;
			c.bounds = bounds;
			return c;
		}
	}

	public class MeshFilter : Component
	{
		internal MeshFilter() {}
		Mesh m;
		bool ownMesh;

		// As in Unity, the first use gives the filter a mesh of its own: a copy of the one it shared,
		// or a new empty one when it had none.
		public Mesh mesh
		{
			get
			{
				if (!ownMesh)
				{
					m = m == null ? new Mesh() : m.Copy();
					ownMesh = true;
				}
				return m;
			}
			internal set { m = value; ownMesh = true; }
		}

		// A clone shares the mesh until its first use.
		internal override void Relink(Component original, Dictionary<object, object> map)
		{
			base.Relink(original, map);
			ownMesh = false;
		}
	}

	public class Texture : Object
	{
		internal Texture()
		{
		}
	}

	public class Cubemap : Texture
	{
		internal Cubemap()
		{
		}
	}

	public class Sprite : Object
	{
		internal Sprite()
		{
		}
	}

	public class ParticleEmitter : Component
	{
		internal ParticleEmitter() {}
		public bool emit { get; set; }
	}

	public class ParticleSystem : Component
	{
		internal ParticleSystem() {}
		public struct Particle
		{
			public float lifetime { get; internal set; }
			public float startLifetime { get; internal set; }
		}

		// The particles alive (none are emitted by the stand-in; a test may add some).
		internal List<Particle> particles = new List<Particle>();

		public int maxParticles { get; } = 1000;

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, this.particles.Count);
			for (int i = 0; i < n; i++)
				particles[i] = this.particles[i];
			return n;
		}
	}

	public enum FogMode
	{
		Exponential = 2
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
		public static FogMode fogMode { get; set; }
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	public static class GUILayout
	{
		// Drawn on no screen.
		public static void Label(string text, params GUILayoutOption[] options)
		{
		}
	}

	// The media globals back to their start (a new world).
	internal static class MediaGlobals
	{
		internal static void Reset()
		{
			Shader.globalColors.Clear();
			Shader.globalTextures.Clear();
			Shader.globalVectors.Clear();
			RenderSettings.ambientLight = default(Color);
			RenderSettings.fog = false;
			RenderSettings.fogColor = default(Color);
			RenderSettings.fogDensity = 0f;
			RenderSettings.fogMode = default(FogMode);
			AudioListener.pause = false;
		}
	}
}
