/*
 * Writes the strings into the matching texts and activates elements: one for zero or one string,
 * otherwise the string count plus one.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers;

public class TextValuesAssigner : MonoBehaviour
{
	[SerializeField]
	private Text[] _strings;

	[SerializeField]
	private GameObject[] elements;

	public void SetValues(string[] strings)
	{
		for (int i = 0; i < strings.Length; i++)
		{
			_strings[i].text = strings[i];
		}

		// E.g. 3 strings activate the first 4 elements.
		int elementsLength = strings.Length <= 1 ? 1 : strings.Length + 1;

		for (int i = 0; i < elements.Length; i++)
		{
			elements[i].SetActive(i < elementsLength);
		}
	}
}
