/*
 * Builds an object of a type given by its dotted path, first swapping in a more specific class
 * from the same package when the value names one. The path is split into package and class name.
 * For two definition classes and two game-data classes, a field of the value is looked up in one
 * of the two static maps to get the replacement class name. The chosen type is then created by
 * reflection, passing the value as the only constructor argument. Both maps are read on each such
 * call, so they must hold the wanted entries before create runs.
 */
using System;

namespace lanvetor
{
	public class ChildClassFactory
	{
		/// <summary>
		/// Map from keys shaped "ClassName.type", such as "MapItemDef.&lt;type&gt;", to the name of
		/// a class in the defData package; read by create for GlobalMapCellDef and MapItemDef.
		/// </summary>
		public static object typeToDef;
		
		/// <summary>
		/// Map from keys shaped "ClassName.id", such as "MapItem.&lt;defId&gt;", to the name of a
		/// class in the gameData package; read by create for GlobalMapCell and MapItem.
		/// </summary>
		public static object defIdToData;
		
		public ChildClassFactory()
		{
		}
		
		
		/// <summary>
		/// The caller's T must be the created type or a base of it, or the final cast throws.
		/// </summary>
		public static T create<T>(string typePath, object value)
		{
			// Splits at the last dot, e.g. lanvetor.rambo.gameData.MapItem gives pack
			// lanvetor.rambo.gameData and class MapItem.
			int dotIndex = global::haxe.lang.StringExt.lastIndexOf(typePath, ".", null);
			string packPath = global::haxe.lang.StringExt.substr(typePath, 0, dotIndex);
			string className = global::haxe.lang.StringExt.substr(typePath, ( dotIndex + 1 ), null);
			{
				string pack = packPath;
				switch (pack)
				{
					case "lanvetor.rambo.defData":
					{
						switch (className)
						{
							case "GlobalMapCellDef":
							case "MapItemDef":
							{
								string @value1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, false));
								string valueDefClassName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::lanvetor.ChildClassFactory.typeToDef, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(className, "."), @value1)));
								// A missing map entry gives null, and typePath is then left as
								// passed in, so the base class is built.
								if (!global::System.String.Equals(valueDefClassName, default(string))) {
									typePath = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(packPath, "."), valueDefClassName);
								}
								
								break;
							}
							
							
							default:
							{
								break;
							}
							
						}
						
						break;
					}
					
					
					case "lanvetor.rambo.gameData":
					{
						switch (className)
						{
							case "GlobalMapCell":
							case "MapItem":
							{
								// GlobalMapCell values are keyed by their cellId field; MapItem
								// values are keyed by their defId field.
								string defId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(value, global::System.String.Equals(className, "GlobalMapCell") ? "cellId" : "defId"));
								string valueClassName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::lanvetor.ChildClassFactory.defIdToData, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(className, "."), defId)));
								if (!global::System.String.Equals(valueClassName, default(string))) {
									typePath = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(packPath, "."), valueClassName);
								}
								
								break;
							}
							
							
							default:
							{
								break;
							}
							
						}
						
						break;
					}
					
					
					default:
					{
						break;
					}
					
				}
				
			}
			
			// Type.GetType must resolve the final path, and that type needs a public constructor
			// taking the value as its single argument.
			return (T) (global::System.Activator.CreateInstance(global::System.Type.GetType(typePath), new object[]{value}));
		}
		
	}
}
