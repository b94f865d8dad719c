/*
 * Places a grid of CellView objects over the global map and converts between world positions and
 * grid coordinates centred on the middle of the grid. The integer methods shift their arguments by
 * half of the serialized width and height before indexing the flattened Matrix. Price labels and a
 * single popup are shown on cells through those lookups. A left mouse release raises Click while
 * interaction is enabled.
 */
using System;
using Rambo.GlobalMap;
using Rambo.Models;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rambo.Views.Behaviours
{
	[ExecuteInEditMode]
	public class GlobalMapItemPlacement : MonoBehaviour
	{
		[SerializeField]
		[HideInInspector]
		private float _cellSize;
		
		[SerializeField]
		private int _width;
		
		[SerializeField]
		private int _height;

		[SerializeField]
		private Transform _container;

		[SerializeField]
		private GameObject _cellViewPrefab;

		[SerializeField]
		private GameObject _cloudPrefab;

		[SerializeField]
		[HideInInspector]
		private Matrix _cellPositions;

		[SerializeField]
		public float MinPriceDistance;
		
		[SerializeField]
		public float MaxPriceDistance;

		private CellView _cellPopup;

		private bool _isIteractable;
		
		public event Action Click;
		
		public int Width
		{
			get { return _cellPositions.Width; }
		}

		public int Height
		{
			get { return _cellPositions.Height; }
		}

		public Vector2 GetCell(Vector2 coords)
		{
			// Converts a world position into zero-based cell indices measured from the container.
			// The Vector2's y is compared with the container's z. For example, container x 10,
			// cell size 2 and coords.x 13 give floor(1.5) = 1. Unlike the integer methods below,
			// the result is not shifted by half the grid.
			var x = Mathf.FloorToInt((coords.x - _container.position.x) / _cellSize);
			var y = Mathf.FloorToInt((coords.y - _container.position.z) / _cellSize);
			return new Vector2(x, y);
		}

		public Vector3 GetCoords(int x, int y)
		{
			// Turns a centred coordinate into an array index: with _width 5, 5 / 2 = 2, so x = -2
			// maps to column 0 and x = 2 to column 4.
			var cellX = x + _width / 2;
			var cellY = y + _height / 2;
			if (cellX >= _cellPositions.Width || cellY >= _cellPositions.Height)
			{
				throw new Exception("x = " + cellX + ", y = " + cellY + " arguments is out of bounds: " + _width + ", " + _height);
			}
	        
			return _cellPositions[cellX, cellY].transform.position;
		}

		public bool InBounds(int x, int y)
		{
			var cellX = x + _width / 2;
			var cellY = y + _height / 2;
			return cellX >= 0 && cellX < _cellPositions.Width && cellY >= 0 && cellY < _cellPositions.Height;
		}

		public void ShowCellPrice(int x, int y, PlayerResources price, bool isEnough)
		{
			var view = GetCell(x, y);
			view.ShowPrice(price, isEnough);
		}

		public void FadeCellPrice(int x, int y, float opacity)
		{
			var view = GetCell(x, y);
			view.FadePrice(opacity);
		}
		
		public void HideCellPrice(int x, int y)
		{
			var view = GetCell(x, y);
			view.HidePrice();
		}

		public void ShowCellPopup(int x, int y, PlayerResources price, Action callback)
		{
			// Only one popup stays open, because the previous one is hidden before the new cell
			// becomes _cellPopup.
			if (_cellPopup != null)
			{
				_cellPopup.HidePopup();
			}
			
			_cellPopup = GetCell(x, y);
			// The popup's action hides the popup first and then runs the caller's callback if one
			// was given.
			_cellPopup.ShowPopup().Init(price, () =>
			{
				HideCellPopup();
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void HideCellPopup()
		{
			if (_cellPopup != null)
			{
				_cellPopup.HidePopup();
			}
		}
		
		/// <summary>
		/// Checks both bounds of the centred index and throws when it falls outside the matrix; the
		/// price and popup methods all look up cells here.
		/// </summary>
		private CellView GetCell(int x, int y)
		{
			var cellX = x + _width / 2;
			var cellY = y + _height / 2;
			if (cellX >= 0 && cellX < _cellPositions.Width && cellY >= 0 && cellY < _cellPositions.Height)
			{
				return _cellPositions[cellX, cellY];
			}
			throw new Exception("x = " + cellX + ", y = " + cellY + " arguments is out of bounds: " + _width + ", " + _height);
		}

		public void SetInteractable(bool value)
		{
			_isIteractable = value;
		}
		
		private void Update()
		{
			// Fires on any left mouse release, wherever it lands, but only when there is a
			// subscriber and SetInteractable(true) has been called.
			if (UnityEngine.Input.GetMouseButtonUp(0) && Click != null && _isIteractable)
			{
				Click();
			}
		}

		[Serializable]
		private class Matrix
		{
			[SerializeField]
			private int _width;

			[SerializeField]
			private int _height;
			
			[SerializeField]
			private CellView[] _matrix;

			/// <summary>
			/// Flattens the 2D array so that element [i, j] is stored at i + j * width; with width
			/// 4, [1, 2] lands at index 9. Unity can serialize the flat array but not a
			/// multidimensional one.
			/// </summary>
			public Matrix(CellView[,] matrix)
			{
				_width = matrix.GetLength(0);
				_height = matrix.GetLength(1);
				_matrix = new CellView[_width * _height];
				for (var i = 0; i < _width; i++)
				{
					for (var j = 0; j < _height; j++)
					{
						_matrix[i + j * _width] = matrix[i, j];
					}
				}
			}

			public CellView this[int x, int y]
			{
				get { return _matrix[x + y * _width]; }
			}

			public int Length
			{
				get { return _width * _height; }
			}

			public int Width
			{
				get { return _width; }
			}

			public int Height
			{
				get { return _height; }
			}
		}
	}
}
