/*
 * Tracks which of three audio bundle groups are loaded and keeps base and battle audio from being
 * loaded together: loading either one first unloads the other. Battle audio is not one bundle.
 * Sound names gathered through CollectBattleSounds are mapped to their bundle names via
 * ResourceStorage, and all of those bundles are loaded. onLoaded fires when the last load callback
 * arrives. Unloading battle audio unloads those bundles and clears both the bundle set and the
 * collected sound names, so sounds must be collected again before the next battle load.
 */
namespace Elravan.Audio
{
    using System;
    using System.Collections.Generic;
    using Elravan.Resources;
    using UnityEngine;

    public class RamboAudioBundleLoader
    {
        public enum Bundle
        {
            AudioCommon,
            AudioBase,
            AudioBattle
        }

        private static volatile RamboAudioBundleLoader _instance;

        /// <summary>
        /// Holds one flag per enum value. Reset fills in every value, so the indexer lookups in
        /// Load and IsBundleLoaded always find a key.
        /// </summary>
        private Dictionary<Bundle, bool> _bundles;
        
        private HashSet<string> _battleSounds = new HashSet<string>();
        private HashSet<string> _battleBundles = new HashSet<string>();

        static RamboAudioBundleLoader()
        {
            _instance = new RamboAudioBundleLoader();
	    }

        public RamboAudioBundleLoader()
        {
            Reset();
	    }

        public static RamboAudioBundleLoader Instance {
            get {
                return _instance;
		    }
        }

        public void Reset()
        {
            _bundles = new Dictionary<Bundle, bool>();
            foreach (Bundle bundle in Enum.GetValues(typeof(Bundle)))
            {
                _bundles[bundle] = false;
            }
        }

        public void Load(Bundle bundle, Action onLoaded)
        {
            // When the bundle is already flagged, onLoaded is called synchronously in the else
            // branch.
            if(!_bundles[bundle])
            {
                UnloadOldsForNew(bundle);
                if(bundle == Bundle.AudioBattle)
                {
                    LoadBattleSounds(onLoaded);
                }
                else
                {
                    AudioSystem.Instance.LoadBundle(bundle.ToString(), _ =>
                    {
                        onLoaded();
                    });	
		        }
                
                // The flag is set as soon as loading is requested, not when it completes. A second
                // Load call made while the first is still pending therefore calls onLoaded at
                // once.
                _bundles[bundle] = true;
            }
            else
            {
                onLoaded(); //already loaded	
	        }
        }
        
        private void UnloadOldsForNew(Bundle newBundle)
        {
            switch (newBundle)
            {
                case Bundle.AudioCommon:
                    break;
            
                case Bundle.AudioBase:
                    Unload(Bundle.AudioBattle);
                    break;
            
                case Bundle.AudioBattle:
                    Unload(Bundle.AudioBase);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("newBundle");
            }
        }

        private void Unload(Bundle bundle)
        {
            if (IsBundleLoaded(bundle))
            {
                if(bundle == Bundle.AudioBattle)
                {
                    UnloadButtleSounds();
                }
                else
                {
                    AudioSystem.Instance.UnloadBundle(bundle.ToString());	
		        }
                _bundles[bundle] = false;
            }
        }

        public bool IsBundleLoaded(Bundle bundle)
        {
            return _bundles[bundle];
        }

        public bool HasLoadedBundles()
        {
            foreach (Bundle bundle in Enum.GetValues(typeof(Bundle)))
            {
                if (IsBundleLoaded(bundle))
                {
                    return true;    
		        }
            }
            
            return false;
        }
        
        /// <summary>
        /// Adds to any names already collected. Duplicates collapse in the set, and nothing is
        /// cleared here.
        /// </summary>
        public void CollectBattleSounds(HashSet<string> sounds)
        {
            foreach (var sound in sounds)
            {
                _battleSounds.Add(sound);
            }
        }

        private void LoadBattleSounds(Action onLoaded)
        {
            foreach (var sound in _battleSounds)
            {
                var bundle = ResourceStorage.Instance.GetBundleByResourceName(sound);
                // A sound whose bundle cannot be found is logged and skipped, and it does not
                // block onLoaded.
                if (string.IsNullOrEmpty(bundle))
                {
                    Debug.LogError("NO BUNDLE WITH SOUND " + sound);
                    continue;
                }
                _battleBundles.Add(bundle);
            }
            // This name is always added, so the set is never empty and at least one load callback
            // will call onLoaded.
            _battleBundles.Add("AudioInterface");   //for click sounds
            // Removes any bundle named after AudioCommon or AudioBase, so those stay governed by
            // their own flags. For example, a battle sound stored in AudioCommon does not cause
            // AudioCommon to be loaded or unloaded again.
            foreach (var bundle in Enum.GetValues(typeof(Bundle)))
            {
                if (Bundle.AudioBattle == (Bundle)bundle)
                {
                    continue;
                }
                _battleBundles.RemoveWhere(b => b == bundle.ToString());
            }
            
            var countLoaded = 0;
            // The count is taken before any callback can run. With three bundles, the third
            // callback to arrive raises countLoaded to 3 and fires onLoaded.
            var needToLoad = _battleBundles.Count;
            foreach (var bundle in _battleBundles)
            {
                AudioSystem.Instance.LoadBundle(bundle, list =>
                {
                    countLoaded++;
                    if (countLoaded >= needToLoad)
                    {
                        onLoaded();
                    }
                });	
	        }
        }

        /// <summary>
        /// Clears both sets after unloading, so the next battle load starts from freshly collected
        /// sounds.
        /// </summary>
        private void UnloadButtleSounds()
        {
            foreach (var bundle in _battleBundles)
            {
                AudioSystem.Instance.UnloadBundle(bundle);
            }
            _battleBundles.Clear();
            _battleSounds.Clear();
        }
    }
}
