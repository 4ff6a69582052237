// Stand-in for part of the Unity engine: camera, light, material, renderer, mesh, particle, texture, sprite, screen values.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2
	}

	public sealed class Camera : Behaviour
	{
		[SerializeField] CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField] float m_FarClipPlane = 1000f;

		/// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public CameraClearFlags clearFlags
		{
			get { return m_ClearFlags; }
			set { m_ClearFlags = value; }
		}

		public float farClipPlane
		{
			get { return m_FarClipPlane; }
			set { m_FarClipPlane = value; }
		}
	}

	public sealed class Light : Behaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] float m_Intensity = 1f;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public float intensity
		{
			get { return m_Intensity; }
			set { m_Intensity = value; }
		}
	}

	/// Keeps the shader properties set on it; a property never set reads as zero.
	public class Material : Object
	{
		readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		internal Material() { }

		internal Material(Material source)
		{
			name = source.name;
			m_Properties = new Dictionary<string, object>(source.m_Properties);
		}

		T Get<T>(string name)
		{
			object v;
			return m_Properties.TryGetValue(name, out v) && v is T ? (T)v : default(T);
		}

		public Color GetColor(string name) { return Get<Color>(name); }

		public void SetColor(string name, Color value) { m_Properties[name] = value; }

		public void SetFloat(string name, float value) { m_Properties[name] = value; }

		internal Vector2 GetTextureOffset(string name) { return Get<Vector2>(name); }

		public void SetTextureOffset(string name, Vector2 value) { m_Properties[name] = value; }
	}

	public sealed class Mesh : Object { }

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		Mesh m_Instance;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		/// As in Unity, the first read makes this filter its own copy ("name Instance") of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (m_Mesh != null && ReferenceEquals(m_Mesh, m_Instance)) return m_Mesh;
				Mesh copy = new Mesh();
				if (m_Mesh != null) copy.name = m_Mesh.name + " Instance";
				m_Mesh = m_Instance = copy;
				return copy;
			}
			set { m_Mesh = value; }
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		Material m_Instance;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// The world box around the mesh as the transform places it; a mesh holds no vertices here,
		/// so it is a unit cube.
		public Bounds bounds { get { return transform.WorldBounds(Vector3.zero, Vector3.one); } }

		/// As in Unity, the first read makes this renderer its own copy ("name (Instance)") of the material.
		public Material material
		{
			get
			{
				if (m_Material == null) return null;
				if (!ReferenceEquals(m_Material, m_Instance))
				{
					m_Instance = new Material(m_Material);
					m_Instance.name = m_Material.name + " (Instance)";
					m_Material = m_Instance;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			readonly ParticleSystem m_ParticleSystem;

			internal EmissionModule(ParticleSystem particleSystem) { m_ParticleSystem = particleSystem; }

			public bool enabled
			{
				get { return m_ParticleSystem.m_EmissionEnabled; }
				set { m_ParticleSystem.m_EmissionEnabled = value; }
			}

			public MinMaxCurve rateOverTime
			{
				get { return m_ParticleSystem.m_RateOverTime; }
				set { m_ParticleSystem.m_RateOverTime = value; }
			}
		}

		public struct ShapeModule
		{
			readonly ParticleSystem m_ParticleSystem;

			internal ShapeModule(ParticleSystem particleSystem) { m_ParticleSystem = particleSystem; }

			public Mesh mesh
			{
				get { return m_ParticleSystem.m_ShapeMesh; }
				set { m_ParticleSystem.m_ShapeMesh = value; }
			}
		}

		[Serializable]
		public struct MinMaxCurve
		{
			[SerializeField] float m_ConstantMax;

			internal MinMaxCurve(float constant) { m_ConstantMax = constant; }

			public float constantMax
			{
				get { return m_ConstantMax; }
				set { m_ConstantMax = value; }
			}
		}

		[SerializeField] bool m_EmissionEnabled = true;
		[SerializeField] MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
		[SerializeField] Mesh m_ShapeMesh;
		bool m_Playing;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public ShapeModule shape { get { return new ShapeModule(this); } }

		public bool enableEmission
		{
			get { return m_EmissionEnabled; }
			set { m_EmissionEnabled = value; }
		}

		internal bool isPlaying { get { return m_Playing; } }

		public void Play()
		{
			if (gameObject.activeInHierarchy) m_Playing = true;
		}

		public void Stop() { m_Playing = false; }

		/// Fast-forwards from a restart by t seconds and leaves the system paused, as Unity does.
		public void Simulate(float t) { m_Playing = false; }
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		internal Texture() { }

		public int width { get { return m_Width; } }

		public int height { get { return m_Height; } }
	}

	/// Keeps its pixels. EncodeToPNG writes this stand-in's own format (size, then every pixel),
	/// which LoadImage reads back exactly; it is not a real PNG.
	public sealed class Texture2D : Texture
	{
		const int Magic = 0x44325854; // "TX2D"
		Color[] m_Pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
		}

		void Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[width * height];
		}

		/// Coordinates outside the texture repeat, as with Unity's default wrap mode.
		int Index(int x, int y)
		{
			x %= m_Width;
			y %= m_Height;
			if (x < 0) x += m_Width;
			if (y < 0) y += m_Height;
			return y * m_Width + x;
		}

		public Color GetPixel(int x, int y) { return m_Pixels[Index(x, y)]; }

		public void SetPixel(int x, int y, Color color) { m_Pixels[Index(x, y)] = color; }

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, m_Pixels, m_Pixels.Length);
		}

		/// Nothing to upload: the pixels set are the pixels read.
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream stream = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(stream))
			{
				w.Write(Magic);
				w.Write(m_Width);
				w.Write(m_Height);
				foreach (Color c in m_Pixels)
				{
					w.Write(c.r);
					w.Write(c.g);
					w.Write(c.b);
					w.Write(c.a);
				}
			}
			return stream.ToArray();
		}

		/// Takes the size and pixels of data written by EncodeToPNG; other data leaves the texture as it was.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 12) return false;
			using (BinaryReader r = new BinaryReader(new MemoryStream(data)))
			{
				if (r.ReadInt32() != Magic) return false;
				int width = r.ReadInt32(), height = r.ReadInt32();
				if (width <= 0 || height <= 0 || data.Length != 12 + (long)width * height * 16) return false;
				Resize(width, height);
				for (int i = 0; i < m_Pixels.Length; i++)
					m_Pixels[i] = new Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			}
			return true;
		}
	}

	/// Nothing is drawn, so a sprite only has its name.
	public sealed class Sprite : Object
	{
		internal Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(); }
	}

	public sealed class RenderSettings : Object
	{
		RenderSettings() { }

		/// Unity's defaults for a new scene.
		public static Color ambientLight { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}

	/// A fixed screen.
	public sealed class Screen
	{
		Screen() { }

		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
