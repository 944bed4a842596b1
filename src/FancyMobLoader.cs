/*
 * Resources asset that FancyMobBehaviour loads by DEFAULT_ASSET_NAME to reach the FancySettings it
 * references.
 */
using UnityEngine;

namespace Fancy.Mob
{
    public class FancyMobLoader : ScriptableObject
    {
        public const string DEFAULT_ASSET_NAME = "FancyMobLoader";
        
        [SerializeField] FancySettings _settings;
        
        public FancySettings GetSettings()
        {
            return _settings;
        }
    }
}
