// Stand-in for Unity's rendering types (data only, nothing is drawn): Camera, Renderer, Material, Texture, Mesh, Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in World.cameras)
					if (!c.m_Destroyed && c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

		// Orthographic projection around the camera's position; rotation is ignored.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = m_OrthographicSize / (Screen.height / 2f);
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (p.x - Screen.width / 2f) * unit, cam.y + (p.y - Screen.height / 2f) * unit, cam.z + p.z);
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		Material m_Instance;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		// The first read makes this renderer its own copy of the shared material, like Unity.
		public Material material
		{
			get
			{
				if (m_Material == null || !ReferenceEquals(m_Material, m_Instance))
				{
					m_Instance = m_Material == null ? new Material((Shader)null) : new Material(m_Material);
					m_Instance.name = (m_Material == null ? "Default-Material" : m_Material.name) + " (Instance)";
					m_Material = m_Instance;
				}
				return m_Material;
			}
			set { m_Material = m_Instance = value; }
		}
	}

	public class Shader : Object
	{
		internal Shader() { }

		// A blank shader of that name (the same one for the same name).
		public static Shader Find(string name)
		{
			// Unity's Shader.Find gives null for a shader it cannot find, but here every name
			// yields a shader, through Resources.Load.
			return (Shader)Resources.Load(name, typeof(Shader));
		}
	}

	public class Texture : Object
	{
		internal int m_Width = 64, m_Height = 64;

		internal Texture() { }

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		internal Material() : this((Shader)null) { }
		public Material(Shader shader) { this.shader = shader; color = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}

		public Shader shader { get; set; }
		public Color color { get; set; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public Texture GetTexture(string propertyName) { return m_Textures.TryGetValue(propertyName, out Texture t) ? t : null; }
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Vector2 GetTextureOffset(string propertyName) { return m_Offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }

		internal override Object CloneAsset() { return new Material(this); }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		int[] m_Triangles = new int[0];

		public Mesh() { }

		// Reads and writes copy the arrays, like Unity.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = Copy(value); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = Copy(value); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = Copy(value); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = Copy(value); } }

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		internal override Object CloneAsset()
		{
			Mesh m = new Mesh { m_Vertices = m_Vertices, m_Normals = m_Normals, m_UV = m_UV, m_Triangles = m_Triangles };
			m.name = name;
			return m;
		}
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public sealed class Resources
	{
		// A blank object of that type named after the last path segment (the same one for the same path and type).
		// A GameObject comes back as an inactive prefab under Host.PrefabRoot.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			if (World.resources.TryGetValue(key, out Object found) && found != null) return found;
			// Unity's Resources.Load gives null when no asset lies at the path, but this stub
			// makes and caches a new object for any path not yet loaded.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object o;
			if (systemTypeInstance == typeof(GameObject)) o = Host.CreatePrefab(name);
			else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) o = Host.CreatePrefab(name).AddComponent(systemTypeInstance);
			else
			{
				o = (Object)Activator.CreateInstance(systemTypeInstance, true);
				o.name = name;
			}
			World.resources[key] = o;
			return o;
		}
	}
}
