// Stand-in for the Unity engine: what Object.Instantiate does. Copies a GameObject hierarchy with its
// components, or an asset, field by field roughly as Unity's serializer would: references into the
// copied hierarchy (and, for assets, to sub-assets made inside the original) go to their copies,
// lists, arrays and [Serializable] values are copied, other Object references stay shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies a hierarchy in two passes: CopyTree first builds each GameObject with empty
	/// components of the same types and records every original against its copy, then CopyComponent
	/// fills the copies, so a field pointing anywhere inside the tree finds its copy in the map.
	/// CopyValue follows the fields that Fields selects and reuses the map, so a value reached
	/// twice is copied once; both type checks are cached per type.
	/// </summary>
	internal static class Cloner
	{
		private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		private static readonly Dictionary<Type, bool> plainCache = new Dictionary<Type, bool>();

		/// <summary>One copy operation: originals to copies, and the asset whose sub-assets are copied too.</summary>
		private sealed class Copy
		{
			public readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			public Object asset;
			public readonly List<ScriptableObject> created = new List<ScriptableObject>();
		}

		internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				return CopyAsset(original);
			}
			var copy = new Copy();
			GameObject clone = Clone(go, parent, false, true, copy);
			if (position.HasValue)
			{
				clone.transform.position = position.Value;
				clone.transform.rotation = rotation.Value;
			}
			FrameLoop.Activate(clone, true);
			return (Object)copy.map[original];
		}

		/// <summary>
		/// Copies the hierarchy under parent (null: at the original's world pose, as a scene root when in the
		/// scene). Scene copies get no life cycle here; asset copies never do.
		/// </summary>
		internal static GameObject Clone(GameObject original, Transform parent, bool keepName, bool scene)
		{
			return Clone(original, parent, keepName, scene, new Copy());
		}

		private static GameObject Clone(GameObject original, Transform parent, bool keepName, bool scene, Copy copy)
		{
			GameObject clone = CopyTree(original, copy);
			var pairs = new List<KeyValuePair<object, object>>(copy.map);
			foreach (KeyValuePair<object, object> pair in pairs)
			{
				if (pair.Key is Component component)
				{
					CopyComponent(component, (Component)pair.Value, copy);
				}
			}
			if (!keepName)
			{
				clone.name = original.name + "(Clone)";
			}
			if (parent != null)
			{
				clone.transform.SetParent(parent, false);
			}
			else
			{
				clone.transform.localPosition = original.transform.position;
				clone.transform.localRotation = original.transform.rotation;
			}
			if (scene)
			{
				SetAsset(clone, false);
				if (parent == null)
				{
					FrameLoop.roots.Add(clone);
				}
			}
			return clone;
		}

		private static GameObject CopyTree(GameObject original, Copy copy)
		{
			var clone = new GameObject(original.name, true) { layer = original.layer, tag = original.tag, active = original.active };
			clone.hideFlags = original.hideFlags;
			if (original.transform is RectTransform)
			{
				clone.Attach(new RectTransform());
			}
			copy.map[original] = clone;
			copy.map[original.transform] = clone.transform;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.Attach(componentCopy);
					copy.map[component] = componentCopy;
				}
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy).transform.SetParent(clone.transform, false);
			}
			return clone;
		}

		private static void CopyComponent(Component original, Component clone, Copy copy)
		{
			clone.hideFlags = original.hideFlags;
			if (original is Transform transform)
			{
				var target = (Transform)clone;
				target.localPosition = transform.localPosition;
				target.localRotation = transform.localRotation;
				target.localScale = transform.localScale;
				if (transform is RectTransform rect)
				{
					((RectTransform)clone).sizeDelta = rect.sizeDelta;
				}
				return;
			}
			if (original is Behaviour behaviour)
			{
				((Behaviour)clone).isEnabled = behaviour.isEnabled;
			}
			CopyFields(original, clone, copy);
		}

		private static void SetAsset(GameObject go, bool isAsset)
		{
			go.isAsset = isAsset;
			foreach (Transform child in go.transform.children)
			{
				SetAsset(child.gameObject, isAsset);
			}
		}

		/// <summary>A copy of an asset (ScriptableObject and the like); its sub-assets are copied with it.</summary>
		private static Object CopyAsset(Object original)
		{
			var copy = new Copy { asset = original };
			Object clone = CopyObject(original, copy);
			clone.name = original.name + "(Clone)";
			copy.created.ForEach(FrameLoop.Created);
			return clone;
		}

		private static Object CopyObject(Object original, Copy copy)
		{
			var clone = (Object)Activator.CreateInstance(original.GetType(), true);
			copy.map[original] = clone;
			clone.name = original.name;
			clone.hideFlags = original.hideFlags;
			clone.owner = original.owner != null && copy.map.TryGetValue(original.owner, out object owner) ? (Object)owner : original.owner;
			if (clone is ScriptableObject scriptableObject)
			{
				copy.created.Add(scriptableObject);
			}
			CopyFields(original, clone, copy);
			return clone;
		}

		private static bool MadeInside(Object obj, Object asset)
		{
			for (Object o = obj.owner; o != null; o = o.owner)
			{
				if (ReferenceEquals(o, asset))
				{
					return true;
				}
			}
			return false;
		}

		#region Fields

		private static void CopyFields(object original, object clone, Copy copy)
		{
			foreach (FieldInfo field in Fields(original.GetType()))
			{
				field.SetValue(clone, CopyValue(field.GetValue(original), copy));
			}
		}

		private static object CopyValue(object value, Copy copy)
		{
			// A null class field stays null here, whereas Unity's serializer fills a null
			// [Serializable] class field with a new instance.
			if (value == null || value is string)
			{
				return value;
			}
			if (value is Object obj)
			{
				if (copy.map.TryGetValue(obj, out object mapped))
				{
					return mapped;
				}
				return copy.asset != null && obj is ScriptableObject && MadeInside(obj, copy.asset) ? CopyObject(obj, copy) : obj;
			}
			Type type = value.GetType();
			if (IsPlain(type))
			{
				return value;
			}
			if (type.IsValueType)
			{
				// The boxed value is already a copy; only its references need copying.
				CopyFields(value, value, copy);
				return value;
			}
			// Reaching the same object again gives the same copy, so shared references and cycles
			// survive; Unity's serializer, without [SerializeReference], gives each field its own
			// copy.
			if (copy.map.TryGetValue(value, out object done))
			{
				return done;
			}
			if (value is Array array)
			{
				var arrayCopy = (Array)array.Clone();
				copy.map[value] = arrayCopy;
				if (!IsPlain(type.GetElementType()))
				{
					for (int i = 0; i < array.Length; i++)
					{
						arrayCopy.SetValue(CopyValue(array.GetValue(i), copy), i);
					}
				}
				return arrayCopy;
			}
			if (value is IList list)
			{
				var listCopy = (IList)Activator.CreateInstance(type);
				copy.map[value] = listCopy;
				foreach (object item in list)
				{
					listCopy.Add(CopyValue(item, copy));
				}
				return listCopy;
			}
			object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			copy.map[value] = instance;
			CopyFields(value, instance, copy);
			return instance;
		}

		/// <summary>
		/// The fields Unity would serialize, roughly: instance fields of the class and its bases below the
		/// engine's own classes, whatever their visibility, except [NonSerialized], readonly and fields of
		/// types Unity does not serialize (delegates, dictionaries, interfaces, ...).
		/// </summary>
		internal static FieldInfo[] Fields(Type type)
		{
			if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
			{
				var found = new List<FieldInfo>();
				for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Every visibility passes here: unlike Unity, which copies only public or
						// [SerializeField] fields, a private field without [SerializeField] is
						// copied too.
						if (!field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && IsSerializable(field.FieldType))
						{
							found.Add(field);
						}
					}
				}
				fields = fieldCache[type] = found.ToArray();
			}
			return fields;
		}

		internal static bool IsEngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
				|| t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)
				|| t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
		}

		private static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || t == typeof(object))
			{
				return false;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(t.GetGenericArguments()[0]);
			}
			// Any struct counts here, while Unity serializes only structs marked [Serializable]
			// besides its own types.
			return t.IsValueType || t.Assembly == typeof(Object).Assembly
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal));
		}

		/// <summary>Types whose values hold no references: copying the value copies everything.</summary>
		private static bool IsPlain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
			{
				return true;
			}
			if (!t.IsValueType)
			{
				return false;
			}
			if (!plainCache.TryGetValue(t, out bool plain))
			{
				plainCache[t] = true;
				plain = Array.TrueForAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), f => IsPlain(f.FieldType));
				plainCache[t] = plain;
			}
			return plain;
		}

		#endregion
	}
}
