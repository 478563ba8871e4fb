// A stand-in for the game's server: writes and reads messages by Unity's JsonUtility rules (fields, not properties).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GameServer
{
	public static class Json
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

		/// <summary>
		/// Serialises the public and [SerializeField] fields. As JsonUtility does, a null string is
		/// written as "", a null array or list as [], and a null [Serializable] object as a new one.
		/// </summary>
		public static string Write(object message)
		{
			FillNulls(message, 0);
			return JsonConvert.SerializeObject(message, settings);
		}

		public static T Read<T>(string json)
		{
			return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, settings);
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			// A field whose type is a Dictionary or a class without [Serializable] is still
			// written and read here, the way Newtonsoft handles it, unlike Unity's JsonUtility,
			// which skips such fields.
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => (f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")) && !f.IsNotSerialized && !f.IsInitOnly && f.FieldType != typeof(object));
		}

		static void FillNulls(object target, int depth)
		{
			if (target == null || depth > 10 || target is string || target.GetType().IsPrimitive)
			{
				return;
			}
			if (target is IList list)
			{
				foreach (object item in list)
				{
					FillNulls(item, depth + 1);
				}
				return;
			}
			foreach (FieldInfo field in Fields(target.GetType()))
			{
				Type type = field.FieldType;
				object value = field.GetValue(target);
				if (value == null)
				{
					if (type == typeof(string))
					{
						value = "";
					}
					else if (type.IsArray)
					{
						value = Array.CreateInstance(type.GetElementType(), 0);
					}
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					{
						value = Activator.CreateInstance(type);
					}
					else if (type.IsClass && type.IsSerializable && type.Namespace != "System" && type.GetConstructor(Type.EmptyTypes) != null && depth < 7)
					{
						value = Activator.CreateInstance(type);
					}
					field.SetValue(target, value);
				}
				FillNulls(value, depth + 1);
			}
		}

		sealed class FieldsOnly : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return Fields(objectType).Cast<MemberInfo>().ToList();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = true;
				property.Writable = true;
				return property;
			}
		}
	}
}
