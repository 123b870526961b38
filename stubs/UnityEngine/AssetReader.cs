// Stand-in for the Unity engine: reads one asset file, Resources/<path>.json, into engine objects.
// "$type" names the class (or "GameObject"), fields are filled by their declared names, a string in
// an Object field is the path of another asset, "$id"/"$ref" link objects of the same file.
// Loading runs no life cycle; loaded ScriptableObjects get Awake and OnEnable as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal sealed class AssetReader
	{
		private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private static readonly Dictionary<(Type, string), MemberInfo> members = new Dictionary<(Type, string), MemberInfo>();
		private static readonly HashSet<string> gameObjectKeys = new HashSet<string>
		{
			"$type", "$id", "name", "active", "layer", "tag", "position", "rotation", "euler", "scale", "components", "children"
		};

		private readonly string path;
		private readonly Dictionary<string, Object> ids = new Dictionary<string, Object>();
		/// <summary>References to "$id"s, set once the whole file is built.</summary>
		private readonly List<Action> fixups = new List<Action>();
		private readonly List<ScriptableObject> created = new List<ScriptableObject>();
		/// <summary>The object whose fields are being read: the owner of sub-assets made in place.</summary>
		private Object owner;

		private AssetReader(string path)
		{
			this.path = path;
		}

		/// <summary>Builds the asset; register gets the root object before its fields are read (so cycles find it).</summary>
		internal static Object Read(string path, string json, Action<Object> register)
		{
			var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument document = JsonDocument.Parse(json, options))
			{
				var reader = new AssetReader(path);
				Object asset = reader.Create(document.RootElement, typeof(Object), register);
				if (!document.RootElement.TryGetProperty("name", out _))
				{
					asset.name = path.Substring(path.LastIndexOf('/') + 1);
				}
				reader.fixups.ForEach(fixup => fixup());
				reader.created.ForEach(FrameLoop.Created);
				return asset;
			}
		}

		/// <summary>The object itself, its GameObject, or the GameObject's component of the type; null if none fits.</summary>
		internal static Object Adapt(Object obj, Type type)
		{
			if (obj == null || type.IsInstanceOfType(obj))
			{
				return obj;
			}
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && type == typeof(GameObject))
			{
				return go;
			}
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		#region Objects

		private Object Create(JsonElement e, Type fieldType, Action<Object> register = null)
		{
			string typeName = e.TryGetProperty("$type", out JsonElement t) ? t.GetString() : null;
			if (typeName == "GameObject" || typeName == "UnityEngine.GameObject" || (typeName == null && fieldType == typeof(GameObject)))
			{
				return BuildGameObject(e, register);
			}
			Type type = typeName != null ? FindType(typeName) : fieldType;
			if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				throw new InvalidDataException(path + ": cannot make a " + type + " on its own");
			}
			var obj = (Object)Activator.CreateInstance(type, true);
			register?.Invoke(obj);
			Register(e, obj);
			if (obj is ScriptableObject scriptableObject)
			{
				created.Add(scriptableObject);
			}
			Fill(obj, e);
			return obj;
		}

		private GameObject BuildGameObject(JsonElement e, Action<Object> register)
		{
			var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", true);
			register?.Invoke(go);
			Register(e, go);
			go.owner = owner;
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (!gameObjectKeys.Contains(p.Name))
				{
					Debug.LogWarning(path + ": GameObject " + go.name + " has no " + p.Name);
				}
			}
			if (e.TryGetProperty("active", out JsonElement active))
			{
				go.active = active.GetBoolean();
			}
			if (e.TryGetProperty("layer", out JsonElement layer))
			{
				go.layer = layer.GetInt32();
			}
			if (e.TryGetProperty("tag", out JsonElement tag))
			{
				go.tag = tag.GetString();
			}
			if (e.TryGetProperty("components", out JsonElement components))
			{
				Object saved = owner;
				owner = go;
				foreach (JsonElement c in components.EnumerateArray())
				{
					BuildComponent(go, c);
				}
				owner = saved;
			}
			Transform transform = go.transform;
			if (e.TryGetProperty("position", out JsonElement position))
			{
				transform.localPosition = (Vector3)Value(position, typeof(Vector3), null);
			}
			if (e.TryGetProperty("rotation", out JsonElement rotation))
			{
				transform.localRotation = (Quaternion)Value(rotation, typeof(Quaternion), null);
			}
			if (e.TryGetProperty("euler", out JsonElement euler))
			{
				transform.localRotation = Quaternion.Euler((Vector3)Value(euler, typeof(Vector3), null));
			}
			if (e.TryGetProperty("scale", out JsonElement scale))
			{
				transform.localScale = (Vector3)Value(scale, typeof(Vector3), null);
			}
			if (e.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonElement child in children.EnumerateArray())
				{
					if (child.ValueKind == JsonValueKind.String)
					{
						if (Resources.Load(child.GetString()) is GameObject prefab)
						{
							Cloner.Clone(prefab, transform, true, false);
						}
						else
						{
							Debug.LogWarning(path + ": no prefab " + child.GetString());
						}
					}
					else
					{
						Object saved = owner;
						owner = go;
						BuildGameObject(child, null).transform.SetParent(transform, false);
						owner = saved;
					}
				}
			}
			return go;
		}

		/// <summary>Adds the component (a RectTransform replaces the Transform) and reads its fields.</summary>
		private void BuildComponent(GameObject go, JsonElement e)
		{
			Type type = FindType(e.GetProperty("$type").GetString());
			Component component;
			if (type == typeof(Transform) || type == typeof(RectTransform))
			{
				if (type == typeof(RectTransform) && !(go.transform is RectTransform))
				{
					go.Attach(new RectTransform());
				}
				component = go.transform;
			}
			else
			{
				component = (Component)Activator.CreateInstance(type, true);
				go.Attach(component);
			}
			Register(e, component);
			Fill(component, e);
		}

		private void Register(JsonElement e, Object obj)
		{
			if (e.TryGetProperty("$id", out JsonElement id))
			{
				ids[id.GetString()] = obj;
			}
		}

		#endregion

		#region Fields

		/// <summary>Sets the fields (else settable properties) named in the JSON object.</summary>
		private void Fill(object target, JsonElement e)
		{
			Object saved = owner;
			if (target is Object obj)
			{
				obj.owner = owner;
				owner = obj;
			}
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name.StartsWith("$", StringComparison.Ordinal))
				{
					continue;
				}
				if (target is Object named && p.Name == "name")
				{
					named.name = p.Value.GetString();
				}
				else if (target is Behaviour behaviour && p.Name == "enabled")
				{
					behaviour.isEnabled = p.Value.GetBoolean();
				}
				else if (Member(target.GetType(), p.Name) is FieldInfo field)
				{
					field.SetValue(target, Value(p.Value, field.FieldType, v => field.SetValue(target, v)));
				}
				else if (Member(target.GetType(), p.Name) is PropertyInfo property)
				{
					property.SetValue(target, Value(p.Value, property.PropertyType, v => property.SetValue(target, v)));
				}
				else
				{
					Debug.LogWarning(path + ": " + target.GetType() + " has no field " + p.Name);
				}
			}
			owner = saved;
		}

		/// <summary>A field of that name in the class or its bases (any visibility), else a public settable property.</summary>
		private static MemberInfo Member(Type type, string name)
		{
			if (!members.TryGetValue((type, name), out MemberInfo member))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; member == null && t != null && !Cloner.IsEngineBase(t); t = t.BaseType)
				{
					member = t.GetField(name, flags);
				}
				PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
				member ??= property != null && property.CanWrite ? property : null;
				members[(type, name)] = member;
			}
			return member;
		}

		/// <summary>
		/// The JSON value as the type. set stores a value that is only known later (a "$ref", or a struct
		/// holding one) into the same place once the file is built.
		/// </summary>
		private object Value(JsonElement e, Type type, Action<object> set)
		{
			if (e.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				return ObjectValue(e, type, set);
			}
			if (type == typeof(string))
			{
				return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			}
			if (type == typeof(bool))
			{
				return e.GetBoolean();
			}
			if (type.IsEnum)
			{
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return type == typeof(float) || type == typeof(double)
					? Convert.ChangeType(e.GetDouble(), type, CultureInfo.InvariantCulture)
					: Convert.ChangeType(e.GetDecimal(), type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray)
			{
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray())
				{
					int index = i++;
					array.SetValue(Value(item, elementType, v => array.SetValue(v, index)), index);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type elementType = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in e.EnumerateArray())
				{
					int index = list.Count;
					list.Add(Value(item, elementType, v => list[index] = v));
				}
				return list;
			}
			if (e.ValueKind == JsonValueKind.Number && type.IsValueType)
			{
				// A LayerMask given as its int.
				MethodInfo implicitInt = type.GetMethod("op_Implicit", new[] { typeof(int) });
				if (implicitInt != null && implicitInt.ReturnType == type)
				{
					return implicitInt.Invoke(null, new object[] { e.GetInt32() });
				}
			}
			if (e.ValueKind == JsonValueKind.Object)
			{
				Type actual = e.TryGetProperty("$type", out JsonElement t) ? FindType(t.GetString()) : type;
				object value = actual.IsValueType || actual.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(actual, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(actual);
				int before = fixups.Count;
				Fill(value, e);
				if (actual.IsValueType && fixups.Count > before && set != null)
				{
					// The struct was stored as a copy: store it again once its references are set.
					fixups.Add(() => set(value));
				}
				return value;
			}
			throw new InvalidDataException(path + ": cannot read " + e.GetRawText() + " as " + type);
		}

		/// <summary>A path of another asset, a sub-asset made in place, or a "$ref" to an object of this file.</summary>
		private object ObjectValue(JsonElement e, Type type, Action<object> set)
		{
			if (e.ValueKind == JsonValueKind.String)
			{
				Object asset = Resources.Load(e.GetString());
				if (asset == null)
				{
					Debug.LogWarning(path + ": no asset " + e.GetString());
				}
				return Checked(asset, type, e);
			}
			if (e.TryGetProperty("$ref", out JsonElement reference))
			{
				string id = reference.GetString();
				fixups.Add(() =>
				{
					if (!ids.TryGetValue(id, out Object target))
					{
						Debug.LogWarning(path + ": no $id " + id);
					}
					set(Checked(target, type, e));
				});
				return null;
			}
			return Checked(Create(e, type), type, e);
		}

		private Object Checked(Object obj, Type type, JsonElement e)
		{
			Object adapted = Adapt(obj, type);
			if (obj != null && adapted == null)
			{
				Debug.LogWarning(path + ": " + e.GetRawText() + " is no " + type);
			}
			return adapted;
		}

		/// <summary>A type by full name in any loaded assembly (the game's assembly is loaded first if it is beside us).</summary>
		private Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type type))
			{
				return type;
			}
			if (types.Count == 0 && File.Exists(Path.Combine(AppContext.BaseDirectory, "Explorers.dll")))
			{
				Assembly.Load(new AssemblyName("Explorers"));
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(name);
				if (type != null)
				{
					return types[name] = type;
				}
			}
			throw new InvalidDataException(path + ": unknown type " + name);
		}

		#endregion
	}
}
