/*
 * Map item type whose construction from a raw value is handled entirely by MapItem.
 */
using elravan.clientapi;

namespace lanvetor.rambo.gameData
{
	public class ClanHeadquarters : MapItem, IDispatcher
	{
		public ClanHeadquarters(object value) : 
				base(value)
		{
		}
	}
}
