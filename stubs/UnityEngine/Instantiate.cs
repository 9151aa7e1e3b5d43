// Stand-in for Unity's Instantiate internals: clones a hierarchy, copying serialized fields and remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const int MaxDepth = 7; // Unity's limit for nested serializable classes
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original)
		{
			GameObject root = original as GameObject;
			if (root == null && original is Component comp) root = comp.gameObject;
			if (root == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(root, null, map, pairs);
			copy.name = root.name + "(Clone)";
			copy.m_Transform.m_LocalPosition = root.m_Transform.position;
			copy.m_Transform.m_LocalRotation = root.m_Transform.rotation;
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, p.Key.GetType(), typeof(Object), map, 0);
			World.AwakeTree(copy);
			return map[original];
		}

		// New objects and components (constructors run, no Awake yet); the transform keeps its local values.
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform st = src.m_Transform, t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_Children)
				CopyTree(child.m_GameObject, t, map, pairs);
			return go;
		}

		// Copies the serialized fields declared on type and its bases (down to, not including, stop).
		static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in SerializedFields(t))
					f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}

		// Unity's rule: public fields not [NonSerialized], or private/protected ones with [SerializeField],
		// not static, readonly or const, of a type Unity serializes.
		static FieldInfo[] SerializedFields(Type t)
		{
			if (s_Fields.TryGetValue(t, out FieldInfo[] cached)) return cached;
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
				if (IsSerializable(f.FieldType, false)) list.Add(f);
			}
			return s_Fields[t] = list.ToArray();
		}

		static bool IsUnityStruct(Type t)
		{
			return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect);
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// Custom classes and structs marked [Serializable], not generic or abstract, and not the framework's.
		static bool IsCustom(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract && !t.IsInterface
				&& !t.IsEnum && !t.IsPrimitive && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static bool IsSerializable(Type t, bool element)
		{
			if ((t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr)) || t.IsEnum || t == typeof(string)) return true;
			if (IsUnityStruct(t) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return !element && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), true);
			if (IsList(t)) return !element && IsSerializable(t.GetGenericArguments()[0], true);
			return IsCustom(t);
		}

		// A copy as Unity's serializer makes it: by declared type; a null string becomes "", a null
		// list/array an empty one, a null custom class a new instance; Object references are remapped.
		static object CopyValue(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (v == null) return null;
				return map.TryGetValue((Object)v, out Object mapped) ? mapped : v;
			}
			if (t == typeof(string)) return v ?? "";
			if (t.IsPrimitive || t.IsEnum || IsUnityStruct(t)) return v;
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				Array src = (Array)v;
				Array arr = Array.CreateInstance(e, src == null ? 0 : src.Length);
				for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), e, map, depth), i);
				return arr;
			}
			if (IsList(t))
			{
				Type e = t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(t);
				if (v != null)
					foreach (object item in (IList)v) list.Add(CopyValue(item, e, map, depth));
				return list;
			}
			if (depth >= MaxDepth) return t.IsValueType ? Activator.CreateInstance(t) : null;
			object copy = New(t);
			CopyFields(v ?? copy, copy, t, typeof(object), map, depth + 1);
			return copy;
		}

		// Unity builds custom classes with their parameterless constructor when they have one.
		static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
