/*
 * Runs rewarded video ads for a player. It finds an ad content option in the definitions by id and
 * checks the player's stored progress against that option's conditions. Per option, it keeps a
 * view count and a next spawn time in storage, and these decide when the option can be watched
 * again. A watch begins with startWatchAd, which records the option id and start time.
 * rewardAdReward then checks that record, the elapsed time, the conditions and the availability,
 * clears the record, and grants a reward chosen by rewardType. A surprise reward only stores
 * rolled prizes; receiveSurpriseReward later drops them and advances the view count.
 */
using System;
using System.Collections.Generic;


namespace rambo.modules {
    /// <summary>
    /// The instance holds only the context reference. Every call reads definitions from
    /// context.defs and reads or writes player state under the "self" path of context.storage, so
    /// no progress is cached between calls.
    /// </summary>
    public class VideoOfferModule : haxe.lang.HxObject
    {
        /// <summary>
        /// Leaves context null, so context must be assigned, for example through __hx_setField,
        /// before any method that touches storage or defs is called.
        /// </summary>
        public VideoOfferModule(haxe.lang.EmptyObject empty)
        {
        }
        
        /// <summary>
        /// Normal construction path; it delegates to the static helper below so the field
        /// assignment lives in one place.
        /// </summary>
        public VideoOfferModule(rambo.Context context)
        {
            rambo.modules.VideoOfferModule.__hx_ctor_rambo_modules_VideoOfferModule(this, context);
        }
        
        
        /// <summary>
        /// Stores the given context on the instance; nothing else is initialized.
        /// </summary>
        public static   void __hx_ctor_rambo_modules_VideoOfferModule(rambo.modules.VideoOfferModule __hx_this, rambo.Context context)
        {
            __hx_this.context = context;
        }
        
        
        /// <summary>
        /// Shared gateway to definitions (defs), persistent player state (storage) and the sibling
        /// modules (player, heroes, units, prizes, random) that this module calls.
        /// </summary>
        public  rambo.Context context;
        
        private static System.Collections.Generic.Dictionary<string, int> cz;
        
        /// <summary>
        /// Scans the ads.adContentOptions array in order and returns the first option whose id,
        /// converted to a string, equals adContentOptionId. Later entries with the same id are
        /// never reached. An unknown id throws "ad content not found" instead of returning null.
        /// </summary>
        public  virtual   object getAdContentOptionById(string adContentOptionId)
        {
            {
                haxe.root.Array options = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"ads", "adContentOptions"}))) );
                int index = 0;
                while (( index < options.length )) {
                    object option = options.__get(index);
                    ++ index;
                    // Uses ordinal string equality, so ids must match exactly, including letter
                    // case.
                    if (string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(option, "id", 23515, true)), adContentOptionId))
                    {
                        return option;
                    }
                }
            }
            
            throw haxe.lang.HaxeException.wrap("ad content not found");
        }
        
        
        /// <summary>
        /// Applies five checks in a fixed order: enabled, minHeadquartersLevel, minUserLevel,
        /// minSessionNumber and enableForPayingUsers. The first failing check writes a trace
        /// message and returns false. A condition field missing from the option counts as
        /// satisfied.
        /// </summary>
        public  virtual   bool validateConditions(object adContentOption)
        {
            object headquarterLevelObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "levels", "headquarters"}));
            // A missing headquarters level counts as 0.
            int headquarterLevel = ((int) (((((object) (headquarterLevelObj) ) != null)) ? (haxe.lang.Runtime.toInt(headquarterLevelObj)) : (((int) (0) ))) );
            // The compared level is the stored value plus one. Example: stored 2 gives 3, so
            // minHeadquartersLevel 3 passes and 4 fails; with nothing stored the compared level is
            // 1.
            headquarterLevel++;
            // A missing "enabled" field is treated as true; only an explicit false rejects the
            // option.
            if (( ! (((bool) (((bool) (haxe.root.Reflect.hasField(adContentOption, "enabled")) ) ? haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(adContentOption, "enabled", 2117141633, true)) : true)) )) )
            {
                haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) ("ad option not enabled") ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("validateConditions") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (30) )})) ));
                return false;
            }
            
            // Without minHeadquartersLevel the test becomes 0 > level, which rejects only a
            // negative level.
            if (( ((bool) (haxe.root.Reflect.hasField(adContentOption, "minHeadquartersLevel")) ) ? ((haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(adContentOption, "minHeadquartersLevel", 1931506219, true)) > headquarterLevel)) : ((((int) (0) ) > headquarterLevel)) ))
            {
                haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (haxe.lang.Runtime.concat("User headquaters level :", haxe.lang.Runtime.toString(((object) (headquarterLevel) )))) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("validateConditions") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (35) )})) ));
                return false;
            }
            
            PlayerModule playerModule = this.context.modules.player;
            object userExpObj = playerModule.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "exp"}));
            // The user level is whatever PlayerModule.getLevel returns for the stored experience
            // (0 if absent), plus one, mirroring the headquarters adjustment above.
            int userLevel = ((int) (( ((int) (playerModule.getLevel(((int) (((((object) (userExpObj) ) != null)) ? (haxe.lang.Runtime.toInt(userExpObj)) : (((int) (0) ))) )) ) ) + 1)) );
            if (( ((bool) (haxe.root.Reflect.hasField(adContentOption, "minUserLevel")) ) ? ((haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(adContentOption, "minUserLevel", 935579463, true)) > userLevel)) : ((((int) (0) ) > userLevel)) ))
            {
                haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (haxe.lang.Runtime.concat("user level:", haxe.lang.Runtime.toString(((object) (userLevel) )))) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("validateConditions") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (41) )})) ));
                return false;
            }
            
            object sessionNumberObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "sessionNumber"}));
            // Unlike the two levels, the session number is compared as stored, with no increment.
            // Example: stored 2 fails minSessionNumber 3.
            int sessionNumber = ((int) (((((object) (sessionNumberObj) ) != null)) ? (haxe.lang.Runtime.toInt(sessionNumberObj)) : (((int) (0) ))) );
            if (( ((bool) (haxe.root.Reflect.hasField(adContentOption, "minSessionNumber")) ) ? ((haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(adContentOption, "minSessionNumber", 1789419981, true)) > sessionNumber)) : ((((int) (0) ) > sessionNumber)) ))
            {
                haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (haxe.lang.Runtime.concat("user session:", haxe.lang.Runtime.toString(((object) (sessionNumber) )))) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("validateConditions") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (47) )})) ));
                return false;
            }
            
            object pruchasedObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "maxIapPurchased"}));
            // A stored maxIapPurchased value marks the player as paying; its content is not
            // inspected, only whether it is present.
            string purchased = ((string) (((((object) (pruchasedObj) ) != null)) ? (haxe.lang.Runtime.toString(pruchasedObj)) : (((string) (default(string)) ))) );
            // Rejects only when the option explicitly sets enableForPayingUsers to false and the
            // player is paying. A missing field allows everyone.
            if (( ! (((bool) (((bool) (haxe.root.Reflect.hasField(adContentOption, "enableForPayingUsers")) ) ? haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(adContentOption, "enableForPayingUsers", 1360553544, true)) : true)) )) )
            {
                if (( ! ((object.ReferenceEquals(purchased, default(string)))) ))
                {
                    haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) ("is paying user true") ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("validateConditions") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (52) )})) ));
                    return false;
                }
                
            }
            
            return true;
        }
        
        
        /// <summary>
        /// An option is available when the lookup succeeds, all conditions pass, and the remaining
        /// wait time is exactly 0. An unknown id throws inside the lookup before the null check
        /// below is reached.
        /// </summary>
        public  virtual   bool isAvailable(string adContentId, double commandTime)
        {
            object adContentOption = this.getAdContentOptionById(adContentId);
            if (( adContentOption == default(object) ))
            {
                return false;
            }
            
            if (this.validateConditions(adContentOption))
            {
                // adWaitTimeLeft returns 0 when the option has no spawn limit, when the view count
                // is below limit minus one, or when the stored spawn time has passed.
                return ( this.adWaitTimeLeft(adContentId, commandTime) == 0 );
            }
            
            return false;
        }
        
        
        /// <summary>
        /// Records which option is being watched and when it started. A later call overwrites an
        /// unfinished watch. Nothing is validated here; all checks happen when the reward is
        /// claimed.
        /// </summary>
        public  virtual   void startWatchAd(double commandTime, string adContentOptionId)
        {
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "currentAdContentId"}), ((object) (adContentOptionId) ));
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "currentAdStartTime"}), ((object) (commandTime) ));
        }
        
        
        /// <summary>
        /// Claims the reward for a watch started by startWatchAd, passing the same option id. Each
        /// failing check throws before any state changes, so the pending watch record survives a
        /// rejected claim.
        /// </summary>
        public  virtual   void rewardAdReward(double commandTime, string adContentOptionId, object args)
        {
            string currentAdContentId = haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array(new object[]{"self", "currentAdContentId"})));
            object currentAdStartTimeObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "currentAdStartTime"}));
            // A missing start time counts as 0, so the elapsed time becomes the full commandTime.
            double currentAdStartTime = ((double) (((((object) (currentAdStartTimeObj) ) != null)) ? (haxe.lang.Runtime.toDouble(currentAdStartTimeObj)) : (((double) (0) ))) );
            // The claimed id must equal the id recorded at start; a claim with no prior start
            // fails here.
            if (( ! string.Equals(currentAdContentId, adContentOptionId) ))
            {
                throw haxe.lang.HaxeException.wrap("invalid ad content id");
            }
            
            // Elapsed time is commandTime minus the recorded start, and it must be at least
            // ads.minAdLangth. Example: minimum 15, start 100, claim at 110 gives 10, which
            // throws. No upper bound is applied.
            if (( haxe.lang.Runtime.toDouble(this.context.defs._get(new haxe.root.Array(new object[]{"ads", "minAdLangth"}))) > ((double) (( ((double) (commandTime) ) - currentAdStartTime))) ))
            {
                throw haxe.lang.HaxeException.wrap("ad too long/short");
            }
            
            object adContentOption = this.getAdContentOptionById(adContentOptionId);
            // Checks the conditions separately so the caller gets a specific message. isAvailable
            // repeats the check, so a failure at the next step means the wait time was not 0.
            if (((( adContentOption != default(object) )) && ( ! (((bool) (this.validateConditions(adContentOption)) )) )) )
            {
                throw haxe.lang.HaxeException.wrap("user not meet ad condition");
            }
            
            if (( ! (((bool) (this.isAvailable(adContentOptionId, ((double) (commandTime) ))) )) ))
            {
                throw haxe.lang.HaxeException.wrap("video offer !isAvailable");
            }
            
            // The pending watch is cleared only after every check passes, before the reward is
            // applied, so the same watch cannot be claimed twice.
            this.context.storage._delete(new haxe.root.Array(new object[]{"self", "currentAdContentId"}));
            this.context.storage._delete(new haxe.root.Array(new object[]{"self", "currentAdStartTime"}));
            
            // Reinforce and resources rewards are granted now and advance the view count. Surprise
            // only rolls prizes; the count advances later in receiveSurpriseReward. An
            // unrecognised rewardType grants nothing and leaves the count unchanged, although the
            // pending watch has already been cleared.
            switch (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "rewardType", 320871881, true)))
            {
                case "reinforce":
                {
                    this.rewardReinforce(args);
                    // The count is advanced after the reward, so a reward that throws leaves the
                    // count where it was.
                    this.increaseVideoCount(adContentOption, commandTime);
                    break;
                }
                
                
                case "resources":
                {
                    this.rewardResources(adContentOption, args);
                    this.increaseVideoCount(adContentOption, commandTime);
                    break;
                }
                
                
                case "surprise":
                {
                    this.rewardSurprise(adContentOption);
                    break;
                }
                
                
                default:
                {
                    break;
                }
                
            }
        }
        
        
        /// <summary>
        /// Each key of args is handled separately. A key containing "_hero" revives the hero of the
        /// squad named by the text before the first underscore. Any other key is a squad number
        /// whose positive value is a free reinforcement count. Example: {"2": 5, "3_hero": 1} calls
        /// freeReinforce(2, 5) and revives squad 3's hero if one is assigned.
        /// </summary>
        public  virtual   void rewardReinforce(object args)
        {
            object squads = this.context.storage._get(new haxe.root.Array(new object[]{"self", "squads"}));
            // The player must already have a squads record; otherwise nothing is granted.
            if (( squads != default(object) )) {} else
            {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/VideoOfferModule.hx:106: characters 15-54)");
            }
            
            {
                int index = 0;
                haxe.root.Array keys = haxe.root.Reflect.fields(((object) (args) ));
                while (( index < keys.length )) {
                    string key = haxe.lang.Runtime.toString(keys.__get(index));
                    ++ index;
                    haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (key) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("rewardReinforce") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (109) )})) ));
                    if (( haxe.lang.StringExt.indexOf(((string) (key) ), "_hero", null) >= 0 ))
                    {
                        // Splits on "_" and keeps the first piece. Example: "3_hero" gives "3".
                        string heroCharacterId = haxe.lang.Runtime.toString(haxe.lang.StringExt.split(((string) (key) ), "_").__get(0));
                        // The id is parsed to an int and turned back into a string, so the squad
                        // is looked up under its plain numeric key.
                        if (( haxe.root.Reflect.@field(squads, haxe.root.Std.@string(((object) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(heroCharacterId))) ))) != default(object) ))
                        {
                            int heroInSquad = ((int) (this.context.modules.heroes.getHeroOfSquad(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(heroCharacterId)))) );
                            // getHeroOfSquad returns -1 when no hero is assigned, and then the key
                            // is skipped silently; a missing squad throws instead.
                            if (( heroInSquad != -1 ))
                            {
                                this.context.modules.heroes.reviveHero(((int) (heroInSquad) ));
                            }
                            
                        }
                        else
                        {
                            throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Hero ", heroCharacterId), " not exists"));
                        }
                        
                    }
                    else if (( haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(args, key)) > 0 ))
                    {
                        if (( haxe.root.Reflect.@field(squads, haxe.root.Std.@string(((object) (haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(key))) ))) != default(object) ))
                        {
                            this.context.modules.units.freeReinforce(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(key)), ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(args, key))) ));
                        }
                        else
                        {
                            // Keys handled earlier in the loop have already taken effect when this
                            // throws.
                            throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("squad ", key), " not exists"));
                        }
                        
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Grants rewardCount units of rewardResource through PlayerModule, tagged with the
        /// VideoOfferReward reason.
        /// </summary>
        public  virtual   void rewardResources(object adContentOption, object args)
        {
            // -1 is the marker for a missing rewardCount, so an option that sets rewardCount to -1
            // is also rejected as missing.
            int count = ((int) (((bool) (haxe.root.Reflect.hasField(adContentOption, "rewardCount")) ) ? (( ((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(adContentOption, "rewardCount", 1485948640, true))) ) )) : (((int) (-1) ))) );
            if (( count == -1 ))
            {
                throw haxe.lang.HaxeException.wrap("Field \"rewardCount\" is missing");
            }
            
            PlayerModule playerModule = this.context.modules.player;
            string resource = default(string);
            if (haxe.root.Reflect.hasField(adContentOption, "rewardResource"))
            {
                resource = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "rewardResource", 237747037, true));
            }
            else
            {
                throw haxe.lang.HaxeException.wrap("Field \"rewardResource\" is missing");
            }
            
            playerModule.addOneResource(resource, ((int) (count) ), rambo.ResourceChangeReason.VideoOfferReward);
        }
        
        
        /// <summary>
        /// Picks the prize pack at the index equal to this option's current view count in
        /// videoOfferPrizePacks. It rolls the pack's prizes through the prizes module and stores
        /// them, with the option id, until receiveSurpriseReward claims them. The view count is not
        /// changed here.
        /// </summary>
        public  virtual   void rewardSurprise(object adContentOption)
        {
            haxe.root.Array prizePacks = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"videoOfferPrizePacks"}))) );
            object currentCountObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "videoOffersViewCounts", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "id", 23515, true))}));
            int currentCount = ((int) (((((object) (currentCountObj) ) != null)) ? (haxe.lang.Runtime.toInt(currentCountObj)) : (((int) (0) ))) );
            // A count beyond the list is clamped to the last pack after logging. Example: 3 packs
            // and count 5 select index 2.
            if (( currentCount >= prizePacks.length ))
            {
                haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (( ("ERROR: no such prize number " + haxe.root.Std.@string(((int) (currentCount) ))) )) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("rewardSurprise") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (154) )})) ));
                currentCount = ((int) (( prizePacks.length - 1 )) );
                // Keeps the index at 0 when the list is empty, since length minus one would be -1.
                if (( currentCount < 0 ))
                {
                    currentCount = ((int) (0) );
                }
                
            }
            
            string prizePackName = haxe.lang.Runtime.toString(prizePacks.__get(currentCount));
            haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (( "prize pack:" + prizePackName )) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("rewardSurprise") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (160) )})) ));
            haxe.root.Array prizes = this.context.modules.prizes.PrizePackRewards(((string) (prizePackName) ));
            haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (( "set prise :" + haxe.root.Std.@string(((object) (prizes) ))) )), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("rewardSurprise") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (162) )})) ));
            // Overwrites any earlier unclaimed surprise rewards.
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "videoOfferRewards"}), ((object) (prizes) ));
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "videoOfferRewardAdContentId"}), haxe.lang.Runtime.getField(adContentOption, "id", 23515, true));
        }
        
        
        /// <summary>
        /// Claims the stored surprise prizes. It needs stored rewards, an available option and an
        /// option whose rewardType is "surprise". It then drops the prizes, clears both stored keys
        /// and advances the view count, which starts the next spawn cycle.
        /// </summary>
        public  virtual   void receiveSurpriseReward(string adContentId, double commandTime)
        {
            haxe.root.Array rewards = ((haxe.root.Array) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "videoOfferRewards"}))) );
            // Fails when no surprise was rolled, or when it was already claimed, because the keys
            // are deleted below.
            if (( rewards == default(object) ))
            {
                throw haxe.lang.HaxeException.wrap("videoOfferRewards  is null");
            }
            
            if (( ! (((bool) (this.isAvailable(adContentId, ((double) (commandTime) ))) )) || ( rewards == default(object) ) ))
            {
                throw haxe.lang.HaxeException.wrap("video offer !isAvailable");
            }
            
            object adContentOption = this.getAdContentOptionById(adContentId);
            if (( ! string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "rewardType", 320871881, true)), "surprise") ))
            {
                throw haxe.lang.HaxeException.wrap("video offer only for surprise type");
            }
            
            this.context.defs._get(new haxe.root.Array(new object[]{"videoOfferPrizePacks"}));
            this.context.modules.prizes.DropPrizes(rewards);
            // Deleting after DropPrizes means a second claim throws at the null check above.
            this.context.storage._delete(new haxe.root.Array(new object[]{"self", "videoOfferRewards"}));
            this.context.storage._delete(new haxe.root.Array(new object[]{"self", "videoOfferRewardAdContentId"}));
            this.increaseVideoCount(adContentOption, ((double) (commandTime) ));
        }
        
        
        /// <summary>
        /// Returns the seconds, in commandTime units, until the option may be shown again; 0 means
        /// no wait. A limit of 0 (no spawnTime definition) never imposes a wait.
        /// </summary>
        public  virtual   double adWaitTimeLeft(string adContentId, double commandTime)
        {
            object adContentOption = this.getAdContentOptionById(adContentId);
            int limit = this.getVideoLimit(adContentOption);
            if (( limit == 0 ))
            {
                return 0;
            }
            
            object videoCountsObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "videoOffersViewCounts"}));
            object videoCounts = ((((object) (videoCountsObj) ) != null)) ? (( videoCountsObj )) : (default(object));
            int currentCount = 0;
            // An option with no stored count counts as 0 views in this cycle.
            if (( ( videoCounts != default(object) ) && haxe.root.Reflect.hasField(videoCounts, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "id", 23515, true))) ))
            {
                currentCount = ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(videoCounts, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "id", 23515, true))))) );
            }
            
            haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ((object) (haxe.lang.Runtime.concat("curr video count:", haxe.lang.Runtime.toString(((object) (currentCount) )))) ), ((double) (0) ), ((object) (new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("adWaitTimeLeft") ), ((object) ("rambo.modules.VideoOfferModule") ), ((object) ("VideoOfferModule.hx") )}, new int[]{1981972957}, new double[]{((double) (201) )})) ));
            // The wait applies only once limit minus one views of the cycle are done, and it runs
            // until the spawn time set at the cycle's first view. Example: limit 3, first view at
            // 1000 with a delay of 90 sets spawn 1090; after the second view the count is 2, so a
            // check at 1050 returns 40.
            if (( currentCount >= ( limit - 1 ) ))
            {
                object adSpawnTimesObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "videoOfferSpawnTimes"}));
                object adSpawnTimes = ((((object) (adSpawnTimesObj) ) != null)) ? (( adSpawnTimesObj )) : (default(object));
                if (( ( adSpawnTimes != default(object) ) && haxe.root.Reflect.hasField(adSpawnTimes, adContentId) ))
                {
                    double spawnTime = haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(adSpawnTimes, adContentId));
                    // A spawn time at or before commandTime, or none stored, means no wait.
                    if (( spawnTime > commandTime ))
                    {
                        return ( spawnTime - commandTime );
                    }
                    
                }
                
            }
            
            return ((double) (0) );
        }
        
        
        /// <summary>
        /// Advances the option's view count in a cycle of length limit, wrapping back to 0. It sets
        /// a new spawn time at the start of each cycle. It does nothing when the limit is 0.
        /// </summary>
        public  virtual   void increaseVideoCount(object adContent, double commandTime)
        {
            int limit = this.getVideoLimit(adContent);
            if (( limit == 0 ))
            {
                return;
            }
            
            object videoCountsStorageObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "videoOffersViewCounts"}));
            // The empty object stands in only for the field test; the new count is written through
            // its storage path below.
            object videoCountsObj = ((((object) (videoCountsStorageObj) ) != null)) ? (( videoCountsStorageObj )) : (((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
            int currentCount = ((int) (0) );
            if (haxe.root.Reflect.hasField(videoCountsObj, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContent, "id", 23515, true))))
            {
                currentCount = ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(videoCountsObj, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContent, "id", 23515, true))))) );
            }
            
            // The first view of a cycle fixes the spawn time that adWaitTimeLeft later waits for.
            if (( currentCount == 0 ))
            {
                this.generateNewSpawnTime(adContent, ((double) (commandTime) ));
            }
            
            currentCount++;
            // Example with limit 3: count 0 becomes 1, 1 becomes 2, and 2 wraps to 0. With limit 1
            // every view resets to 0 and sets a fresh spawn time.
            if (( currentCount >= limit ))
            {
                currentCount = ((int) (0) );
            }
            
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "videoOffersViewCounts", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContent, "id", 23515, true))}), ((object) (currentCount) ));
        }
        
        
        /// <summary>
        /// Sets the option's next spawn time to commandTime plus a delay built from the spawn
        /// window's min and max. Without a window the delay is 0.
        /// </summary>
        public  virtual   void generateNewSpawnTime(object adContentOption, double commandTime)
        {
            object spawnTime = this.getSpawnTime(adContentOption);
            int delayTime = ((int) (0) );
            if (( spawnTime != default(object) ))
            {
                // The getField_f values are cast to int, so fractional bounds are truncated.
                int min = ((int) (haxe.lang.Runtime.getField_f(spawnTime, "min", 5443986, true)) );
                int max = ((int) (haxe.lang.Runtime.getField_f(spawnTime, "max", 5442212, true)) );
                // The delay is min plus the truncated product of random() and (max - min + 1).
                // Example: min 60, max 120 and random 0.5 give 60 + 30 = 90.
                delayTime = ((int) (( min + ((int) (( ( ((double) (this.context.modules.random.random()) ) * ( ( max - min ) + 1 ) )) )) )) );
            }
            
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "videoOfferSpawnTimes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(adContentOption, "id", 23515, true))}), ((object) (( commandTime + delayTime )) ));
        }
        
        
        /// <summary>
        /// Returns the option's spawnTime "rich" entry for paying players and its "poor" entry
        /// otherwise. Paying means a stored maxIapPurchased value, the same test validateConditions
        /// uses. Returns null when the option has no spawnTime, which makes getVideoLimit return 0.
        /// </summary>
        public  virtual   object getSpawnTime(object adContentOption)
        {
            object spawnTimesDef = ((bool) (haxe.root.Reflect.hasField(adContentOption, "spawnTime")) ) ? (haxe.lang.Runtime.getField(adContentOption, "spawnTime", 747098088, true)) : (default(object));
            if (( spawnTimesDef == default(object) ))
            {
                return null;
            }
            
            object adContentSpawnTimesObj = this.context.storage._get(new haxe.root.Array(new object[]{"self", "maxIapPurchased"}));
            string adContentSpawnTimes = ((string) (((((object) (adContentSpawnTimesObj) ) != null)) ? (haxe.lang.Runtime.toString(adContentSpawnTimesObj)) : (((string) (default(string)) ))) );
            if (( ! (object.ReferenceEquals(( adContentSpawnTimes ), default(string))) ))
            {
                return haxe.lang.Runtime.getField(spawnTimesDef, "rich", 1269454364, true);
            }
            else
            {
                return haxe.lang.Runtime.getField(spawnTimesDef, "poor", 1247576290, true);
            }
            
        }
        
        
        /// <summary>
        /// The cycle length: 0 without a spawn window, which disables counting and waiting.
        /// Otherwise it is the window's limit field, falling back to the number of prize packs.
        /// </summary>
        public  virtual   int getVideoLimit(object adContentOption)
        {
            object spawnTime = this.getSpawnTime(adContentOption);
            if (( spawnTime == default(object) ))
            {
                return 0;
            }
            
            haxe.root.Array prizePacks = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"videoOfferPrizePacks"}))) );
            if (haxe.root.Reflect.hasField(spawnTime, "limit"))
            {
                return ((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(spawnTime, "limit", 1963007803, true))) );
            }
            else
            {
                return ((int) (prizePacks.length) );
            }
            
        }
        
        
        /// <summary>
        /// Assignment by field hash for the dynamic runtime. Only context is handled here; anything
        /// else goes to the base class.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 427267567:
                {
                    this.context = ((rambo.Context) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Read access by field hash. Methods come back as closures bound to this instance, context
        /// comes back as its value, and unknown hashes go to the base class.
        /// </summary>
        public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 759281910:
                {
                    return new haxe.lang.Closure(this, "getVideoLimit", 759281910);
                }
                
                
                case 1004432498:
                {
                    return new haxe.lang.Closure(this, "getSpawnTime", 1004432498);
                }
                
                
                case 890960445:
                {
                    return new haxe.lang.Closure(this, "generateNewSpawnTime", 890960445);
                }
                
                
                case 1767950518:
                {
                    return new haxe.lang.Closure(this, "increaseVideoCount", 1767950518);
                }
                
                
                case 1692698572:
                {
                    return new haxe.lang.Closure(this, "adWaitTimeLeft", 1692698572);
                }
                
                
                case 775228027:
                {
                    return new haxe.lang.Closure(this, "receiveSurpriseReward", 775228027);
                }
                
                
                case 197027704:
                {
                    return new haxe.lang.Closure(this, "rewardSurprise", 197027704);
                }
                
                
                case 1477981814:
                {
                    return new haxe.lang.Closure(this, "rewardResources", 1477981814);
                }
                
                
                case 754138916:
                {
                    return new haxe.lang.Closure(this, "rewardReinforce", 754138916);
                }
                
                
                case 632917825:
                {
                    return new haxe.lang.Closure(this, "rewardAdReward", 632917825);
                }
                
                
                case 452895952:
                {
                    return new haxe.lang.Closure(this, "startWatchAd", 452895952);
                }
                
                
                case 1443106943:
                {
                    return new haxe.lang.Closure(this, "isAvailable", 1443106943);
                }
                
                
                case 273070:
                {
                    return new haxe.lang.Closure(this, "validateConditions", 273070);
                }
                
                
                case 1994011367:
                {
                    return new haxe.lang.Closure(this, "getAdContentOptionById", 1994011367);
                }
                
                
                case 427267567:
                {
                    return this.context;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
        }
        
        
        public override   object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 759281910:
                {
                    return this.getVideoLimit(dynargs.__get(0));
                }
                
                
                case 1004432498:
                {
                    return this.getSpawnTime(dynargs.__get(0));
                }
                
                
                case 890960445:
                {
                    this.generateNewSpawnTime(dynargs.__get(0), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                    break;
                }
                
                
                case 1767950518:
                {
                    this.increaseVideoCount(dynargs.__get(0), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                    break;
                }
                
                
                case 1692698572:
                {
                    return this.adWaitTimeLeft(haxe.lang.Runtime.toString(dynargs.__get(0)), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                }
                
                
                case 775228027:
                {
                    this.receiveSurpriseReward(haxe.lang.Runtime.toString(dynargs.__get(0)), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                    break;
                }
                
                
                case 197027704:
                {
                    this.rewardSurprise(dynargs.__get(0));
                    break;
                }
                
                
                case 1477981814:
                {
                    this.rewardResources(dynargs.__get(0), dynargs.__get(1));
                    break;
                }
                
                
                case 754138916:
                {
                    this.rewardReinforce(dynargs.__get(0));
                    break;
                }
                
                
                case 632917825:
                {
                    this.rewardAdReward(haxe.lang.Runtime.toDouble(dynargs.__get(0)), haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
                    break;
                }
                
                
                case 452895952:
                {
                    this.startWatchAd(haxe.lang.Runtime.toDouble(dynargs.__get(0)), haxe.lang.Runtime.toString(dynargs.__get(1)));
                    break;
                }
                
                
                case 1443106943:
                {
                    return this.isAvailable(haxe.lang.Runtime.toString(dynargs.__get(0)), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                }
                
                
                case 273070:
                {
                    return this.validateConditions(dynargs.__get(0));
                }
                
                
                case 1994011367:
                {
                    return this.getAdContentOptionById(haxe.lang.Runtime.toString(dynargs.__get(0)));
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            // Methods that return nothing break out of the switch and yield null here.
            return null;
        }
        
        
        /// <summary>
        /// Reports context as this class's only instance field, then lets the base class append its
        /// own.
        /// </summary>
        public override   void __hx_getFields(haxe.root.Array baseArr)
        {
            baseArr.push("context");
            base.__hx_getFields(baseArr);
        }
        
        
    }
}
