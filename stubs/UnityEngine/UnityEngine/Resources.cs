// Stand-in for Unity's UnityEngine.Resources: loads from Application.dataPath/Resources; a prefab or art that is not there loads as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<(string, Type), Object> Loaded = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			return LoadFrom(Path.Combine(Application.dataPath, "Resources"), path, systemTypeInstance);
		}

		/// <summary>Loads a file below 001_Rambo by its path from there ("Assets/…"), with its extension.</summary>
		public static T LoadAssetAtPath<T>(string assetPath) where T : Object
		{
			return (T)LoadAssetAtPath(assetPath, typeof(T));
		}

		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			string projectDir = Path.GetDirectoryName(Application.dataPath.TrimEnd('/', '\\'));
			return LoadFrom(projectDir, assetPath, type);
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		/// <summary>
		/// A text file (any extension, or the exact name) loads as a TextAsset; a missing TextAsset is null.
		/// Anything else is not stored in this tree and loads as a blank placeholder of the type asked for.
		/// </summary>
		private static Object LoadFrom(string root, string path, Type type)
		{
			if (Loaded.TryGetValue((path, type), out Object cached) && cached != null)
			{
				return cached;
			}
			Object asset = null;
			string file = FindFile(root, path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
			{
				asset = new TextAsset(File.ReadAllBytes(file));
			}
			else if (type != typeof(TextAsset) && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type) || !type.IsAbstract))
			{
				asset = Placeholder(Path.GetFileName(path), type);
			}
			if (asset != null)
			{
				asset.name = Path.GetFileNameWithoutExtension(path);
				Loaded[(path, type)] = asset;
			}
			return asset;
		}

		private static string FindFile(string root, string path)
		{
			string full = Path.Combine(root, path);
			if (File.Exists(full))
			{
				return full;
			}
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string name = Path.GetFileName(full);
			return Directory.GetFiles(dir, name + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
		}

		/// <summary>A blank prefab (a GameObject outside the scene whose clones add any component asked for) or a blank object.</summary>
		private static Object Placeholder(string name, Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
			{
				EngineLoop.CreatingAsset = true;
				GameObject prefab;
				try
				{
					prefab = new GameObject(name, typeof(RectTransform));
				}
				finally
				{
					EngineLoop.CreatingAsset = false;
				}
				prefab._blank = true;
				// The game's own components that the prefab carries under a base type its code asks for;
				// "Child/Full.Type.Name" carries one on a child of that name.
				foreach (string component in PrefabContent.Children(name, "components") ?? new string[0])
				{
					GameObject holder = prefab;
					int slash = component.IndexOf('/');
					if (slash > 0)
					{
						EngineLoop.CreatingAsset = true;
						holder = new GameObject(component.Substring(0, slash), typeof(RectTransform));
						EngineLoop.CreatingAsset = false;
						holder._blank = true;
						holder.transform.SetParent(prefab.transform, false);
					}
					holder.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(component.Substring(slash + 1))).First(t => t != null));
				}
				return type.IsAssignableFrom(typeof(GameObject)) ? (Object)prefab : prefab.GetComponent(type);
			}
			return (Object)Activator.CreateInstance(type, true);
		}
	}
}
