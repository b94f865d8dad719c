/*
 * Holds the three required fields of a clan perk request, gradeIndex, packId and treeId, read from
 * a dynamic object and later updated by Dispatch. Dispatch pops one key and rejects any deeper
 * path with an exception, because every field is a scalar. It then writes the converted value and
 * raises the matching Changed event with it. An unknown key is pushed back and reported with
 * false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	public class AddClanPerkServiceData : global::elravan.clientapi.IDispatcher {
		
		public AddClanPerkServiceData(object value) {
			// The cast truncates toward zero, so a grade index of 2.6 is stored as 2.
			this._gradeIndex = ((int) (global::haxe.lang.Runtime.getField_f(value, "gradeIndex", 1799625403, true)) );
			this._packId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "packId", 1670922004, true));
			this._treeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "treeId", 1210281177, true));
		}
		
		
		public event global::System.Action<string> treeIdChanged;
		
		
		public event global::System.Action<string> packIdChanged;
		
		
		public event global::System.Action<int> gradeIndexChanged;
		
		
		public string treeId {
			get {
				return this._get_treeId();
			}
			
		}
		
		
		public string packId {
			get {
				return this._get_packId();
			}
			
		}
		
		
		public int gradeIndex {
			get {
				return this._get_gradeIndex();
			}
			
		}
		
		
		protected int _get_gradeIndex() {
			return this._gradeIndex;
		}
		
		
		protected string _get_packId() {
			return this._packId;
		}
		
		
		protected string _get_treeId() {
			return this._treeId;
		}
		
		
		/// <summary>
		/// Returns true only when the popped key is gradeIndex, packId or treeId. On false the path
		/// is left as the caller passed it, so the caller can offer it to another dispatcher.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasNestedPath = ( path.Count > 0 );
			switch (key) {
				case "gradeIndex":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: gradeIndex");
					}
					
					this._gradeIndex = global::haxe.lang.Runtime.toInt(value);
					// The event fires after the field is written, so a handler reading gradeIndex
					// sees the same value it was passed.
					global::System.Action<int> handler = this.gradeIndexChanged;
					if (( handler != null )) {
						handler(this._gradeIndex);
					}
					
					break;
				}
				
				case "packId":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: packId");
					}
					
					// packId and treeId have no null branch here; the incoming value goes straight
					// to Runtime.toString.
					this._packId = global::haxe.lang.Runtime.toString(value);
					global::System.Action<string> handler = this.packIdChanged;
					if (( handler != null )) {
						handler(this._packId);
					}
					
					break;
				}
				
				case "treeId":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: treeId");
					}
					
					this._treeId = global::haxe.lang.Runtime.toString(value);
					global::System.Action<string> handler = this.treeIdChanged;
					if (( handler != null )) {
						handler(this._treeId);
					}
					
					break;
				}
				
				default:
				{
					// The key is pushed back before returning false, so the stack keeps the
					// entries it had on entry.
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		 protected int _gradeIndex;
		
		 protected string _packId;
		
		 protected string _treeId;
		
		 private static global::System.Collections.Generic.Dictionary<string, int> fieldIndex;
		
	}
}
