/*
 * Groups offer settings into a required global part and a required local part, each parsed by its
 * own constructor.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class OfferSettingsDef
	{
		public OfferSettingsDef(object value)
		{
			_global = new GlobalOfferSettingsDef(Runtime.getField(value, "global", 665989475, true));
			_local = new LocalOfferSettingsDef(Runtime.getField(value, "local", 2029046123, true));
		}

		public LocalOfferSettingsDef local
		{
			get { return _get_local();}
		}

		/// <summary>
		/// The @ prefix lets the property use the C# keyword global as its name.
		/// </summary>
		public GlobalOfferSettingsDef @global
		{
			get { return _get_global();}
		}

		protected GlobalOfferSettingsDef _global;

		protected LocalOfferSettingsDef _local;

		protected GlobalOfferSettingsDef _get_global()
		{
			return _global;
		}

		protected LocalOfferSettingsDef _get_local()
		{
			return _local;
		}
	}
}
