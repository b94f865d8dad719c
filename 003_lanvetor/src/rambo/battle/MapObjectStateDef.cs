/*
 * Pairs a prefab name with an optional extra prefab for one state of a map object level. Both
 * strings are set by the two-argument constructor or by name through __hx_setField, and are read
 * through __hx_getField. Nothing here checks them, so either one may be null.
 */
namespace rambo.battle {
	/// <summary>
	/// The look of a map object level in one state: its prefab and an optional extra prefab.
	/// </summary>
	public class MapObjectStateDef : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves both names null.
		/// </summary>
		public MapObjectStateDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MapObjectStateDef(string prefab, string extraPrefab) {
			global::rambo.battle.MapObjectStateDef.__hx_ctor_rambo_battle_MapObjectStateDef(this, prefab, extraPrefab);
		}
		
		
		public static void __hx_ctor_rambo_battle_MapObjectStateDef(global::rambo.battle.MapObjectStateDef __hx_this, string prefab, string extraPrefab) {
			__hx_this.prefab = prefab;
			__hx_this.extraPrefab = extraPrefab;
		}
		
		
		public string prefab;
		
		public string extraPrefab;
		
		/// <summary>
		/// Values are converted with Runtime.toString; there is no numeric setter because the class
		/// has no numeric fields.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 783733380:
				{
					this.prefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 762326324:
				{
					this.extraPrefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 783733380:
				{
					return this.prefab;
				}
				
				
				case 762326324:
				{
					return this.extraPrefab;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists extraPrefab and prefab before the base class adds its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("extraPrefab");
			baseArr.push("prefab");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
