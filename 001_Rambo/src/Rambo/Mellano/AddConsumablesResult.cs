/*
 * Pairs a consumable id, fixed at construction, with a count that stays writable.
 */
using System.Security.Cryptography;
using JsonFx.Json;

namespace Rambo.Mellano
{
    public class AddConsumablesResult
    {
        public AddConsumablesResult(string id, int count)
        {
			this.Count = count;			
			this.Id = id;		
		}
		
		public string Id { get; private set; }
		
		public int Count{ get; set; }
    }
}
