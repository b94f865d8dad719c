/*
 * Applies an action or an active-state rule to each object of a stored sequence, enumerating it
 * again on every call. Dispose only drops the reference, after which any call fails.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Rambo.Utils;


namespace Rambo.Gui
{
	public class GameObjectsGroup : IDisposable
	{
		IEnumerable<GameObject> _gameObjects;

		public GameObjectsGroup(IEnumerable<GameObject> gameObjects)
		{
			_gameObjects = gameObjects;
		}

		/// <summary>
		/// The cast routes to the sequence constructor; without it, the array would bind to this
		/// params constructor again.
		/// </summary>
		public GameObjectsGroup(params GameObject[] gameObjects) : this((IEnumerable<GameObject>)gameObjects)
		{
		}

		public void SetActive(Func<GameObject, bool> predicate)
		{
			DoForAll(go => go.SetActive(predicate(go)));
		}

		public void DoForAll(Action<GameObject> action)
		{
			if(action == null)
				throw new ArgumentNullException("action");

			foreach(var go in _gameObjects)
				action(go);
		}

		public void Dispose()
		{
			_gameObjects = null;
		}
	}
}
