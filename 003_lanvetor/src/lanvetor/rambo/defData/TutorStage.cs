/*
 * Parses one tutorial stage: a required, ordered list of TutorAction entries and five optional
 * settings (args, disableMellano, mainTutor, nextStage, priority). Actions are built first, each
 * from the raw element at the same index. The optional fields are then read only when
 * Reflect.hasField finds them. A missing optional field leaves its value null, so a stage with no
 * nextStage returns null from that property, and a missing boolean is distinct from false.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;
    using Reflect = haxe.root.Reflect;

    public class TutorStage {
        public TutorStage(object value) {
            // actions is required; an empty list gives a zero-length array, not null.
            Array rawActions = ((Array) (global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true)) );
            TutorAction[] actions = new TutorAction[rawActions.length];
            this._actions = actions;
            int index = 0;
            {
                int count = rawActions.length;
                
                while (index < count) {
                    int i = index++;
                    this._actions[i] = new TutorAction(rawActions.__get(i));
                }
            }
            
            // The stage-level args object is parsed into TutorStageArg, a different shape from the
            // numbered args table each TutorAction reads from its own record.
            if (Reflect.hasField(value, "args")) {
                this._args = new TutorStageArg(((object) (global::haxe.lang.Runtime.getField(value, "args", 1081380189, true)) ));
            }
            
            if (Reflect.hasField(value, "disableMellano")) {
                this._disableMellano = ((bool?) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "disableMellano", 2142561657, true))) );
            }
            
            if (Reflect.hasField(value, "mainTutor")) {
                this._mainTutor = ((bool?) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "mainTutor", 835547325, true))) );
            }
            
            if (Reflect.hasField(value, "nextStage")) {
                this._nextStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "nextStage", 726697163, true));
            }
            
            // priority stays null when absent; no default number is filled in.
            if (Reflect.hasField(value, "priority")) {
                this._priority = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "priority", 993950564, true))) );
            }
        }

        protected TutorAction[] _actions;

        public TutorAction[] actions => _get_actions();

        protected TutorAction[] _get_actions() {
            return this._actions;
        }

        protected TutorStageArg _args;

        public TutorStageArg args => _get_args();

        protected TutorStageArg _get_args() {
            return this._args;
        }

        /// <summary>
        /// Three-state flag: true, false, or null when the record did not include it.
        /// </summary>
        protected bool? _disableMellano;

        public bool? disableMellano => _get_disableMellano();

        protected bool? _get_disableMellano() {
            return this._disableMellano;
        }

        protected bool? _mainTutor;

        public bool? mainTutor => _get_mainTutor();

        protected bool? _get_mainTutor() {
            return this._mainTutor;
        }

        protected string _nextStage;

        public string nextStage => _get_nextStage();

        protected string _get_nextStage() {
            return this._nextStage;
        }

        protected int? _priority;

        public int? priority => _get_priority();

        protected int? _get_priority() {
            return this._priority;
        }
    }
}
