/*
 * Lets a model report the items for its next level as a list of NextLevelItemEntry.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;


namespace Rambo.Models
{
	public interface INewItemsContainable
	{
		List<NextLevelItemEntry> GetNewLevelItems();
	}

}
