/*
 * Parses one tutorial action: a name, an execute string and an argument table keyed by position.
 * The table is built by reading every field name of the raw args object, parsing the name as an
 * integer, and storing the field's value converted to a string.
 */
namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;
    using Reflect = haxe.root.Reflect;
    using Array = haxe.root.Array;
    using Std = haxe.root.Std;

    public class TutorAction {
        public TutorAction(object value) {
            {
                // Example: args with fields "0" → "hero" and "1" → "cell" become {0: "hero", 1:
                // "cell"}. Field names that parse to the same integer make Dictionary.Add throw,
                // which ends construction.
                object rawArgs = global::haxe.lang.Runtime.getField(value, "args", 1081380189, true);
                Dictionary<int, string> parsedArgs = new Dictionary<int, string>();
                
                {
                    int i = 0;
                    Array keys = Reflect.fields(rawArgs);
                    
                    while (i < keys.length) {
                        string key = global::haxe.lang.Runtime.toString(keys.__get(i));
                        ++i;
                        parsedArgs.Add(global::haxe.lang.Runtime.toInt(Std.parseInt(key)), global::haxe.lang.Runtime.toString(Reflect.field(rawArgs, key)));
                    }
                }
                
                this._args = parsedArgs;
            }
            
            this._execute = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "execute", 1275922997, true));
            this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
        }

        protected string _name;

        public string name => _get_name();

        protected string _get_name() {
            return this._name;
        }

        protected string _execute;

        public string execute => _get_execute();

        protected string _get_execute() {
            return this._execute;
        }

        protected Dictionary<int, string> _args;

        /// <summary>
        /// Returns the stored dictionary, so every caller shares one instance with this action.
        /// </summary>
        public Dictionary<int, string> args => _get_args();

        protected Dictionary<int, string> _get_args() {
            return this._args;
        }
    }
}
