/*
 * Extends the player resource set with two clan-only keys and its own listing order; instances
 * come only from the static Create factory, because the constructor is private.
 */
using System.Collections.Generic;

namespace Rambo.Models
{
    public class ClanResources : PlayerResources
    {
        public const string Ammo = "ammo";
        public const string Jewel = "jewel";

        private List<string> _resourceOrder;
        
        private ClanResources( Dictionary<string, int> resources ) : base( resources )
        {
        }

        public override List<string> ResourceOrder
        {
            get
            {
                // The order list is built on the first read and cached, so later reads return the
                // same list instance; Ammo and Jewel sit between Iron and Real.
                return this._resourceOrder ?? 
                    (this._resourceOrder = new List<string>
                    {
                        Product,
                        Bucks, 
                        Wood, 
                        Stone, 
                        Iron, 
                        Ammo,
                        Jewel,
                        Real,
                        Time
                    });
            }
        }

        public List<string> DonateableResources = new List<string>
        {
            "bucks", "wood", "stone", "iron"
        };

        public static ClanResources Create(Dictionary<string, int> resources)
        {
            return new ClanResources(resources);
        }
    }
}
