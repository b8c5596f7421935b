using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using Object = UnityEngine.Object;
using TypeSafe;

namespace Selrolor.WelnoNex {
    /// <summary>
    /// This class was auto-generated from the folder at "" sub-directory, relative to the Resources folder.<br />
    /// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    /// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    /// </summary>
    public sealed class RGResources {
    	/// <summary>
    	/// Version tag of the TypeSafe generator that wrote this class. Nothing in this file reads
    	/// it.
    	/// </summary>
    	private const string _tsInternal = "1.2.2-Unity5";
    	
    	/// <summary>
    	/// The private constructor leaves only static members, so nobody can create an instance.
    	/// </summary>
    	private RGResources() { }
    	
    	
    	#region Protected Properties
    	/// <summary>
    	/// Every property below reads this array by fixed position. Reordering, inserting or
    	/// removing an entry moves every later asset to a different property. If the types differ,
    	/// the cast throws InvalidCastException; if they match, the wrong asset comes back with no
    	/// error. The ReadOnlyCollection wrapper makes writes throw NotSupportedException, so the
    	/// positions cannot change at run time.
    	/// </summary>
    	static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    			new Resource<Material>("rg_text_bold SDF", "rg_text_bold SDF"),
    			new Resource<AudioClip>("CollectReward", "CollectReward"),
    			new Resource<AudioClip>("Music - Menu", "Music - Menu"),
    			new Resource<AudioClip>("Music - Ingame_v2", "Music - Ingame_v2"),
    			new PrefabResource("GamePlayer", "GamePlayer"),
    			new PrefabResource("GameCharacter", "GameCharacter"),
    			new Resource<Material>("rg_title_bold SDF_shadow", "rg_title_bold SDF_shadow"),
    			new Resource<AudioClip>("Music - Ingame_v1_Loop", "Music - Ingame_v1_Loop"),
    			new Resource<Material>("rg_text_bold SDF_shadow", "rg_text_bold SDF_shadow"),
    			new Resource<TextAsset>("Localization", "Localization"),
    			new Resource<Material>("rg_title_bold SDF_outline", "rg_title_bold SDF_outline"),
    			new Resource<AudioClip>("CurrencyIncrease_Start", "CurrencyIncrease_Start"),
    			 });
    	
    	#endregion
    	#region Public Properties
    		/// <summary>
    		/// Direct reference to the resource at 'rg_text_bold SDF'. Type: <see cref="Material"></see>" />
    		/// </summary>
    		public static Resource<Material> rg_text_bold_SDF {
    			// Index 0 must stay the 'rg_text_bold SDF' Material, because this cast and the
    			// entry at position 0 are kept in step by hand.
    			get { return (Resource<Material>)__ts_internal_resources[0]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'CollectReward'. Type: <see cref="AudioClip"></see>" />
    		/// </summary>
    		public static Resource<AudioClip> CollectReward {
    			get { return (Resource<AudioClip>)__ts_internal_resources[1]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'Music - Menu'. Type: <see cref="AudioClip"></see>" />
    		/// </summary>
    		public static Resource<AudioClip> Music_Menu {
    			get { return (Resource<AudioClip>)__ts_internal_resources[2]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'Music - Ingame_v2'. Type: <see cref="AudioClip"></see>" />
    		/// </summary>
    		public static Resource<AudioClip> Music_Ingame_v2 {
    			get { return (Resource<AudioClip>)__ts_internal_resources[3]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'GamePlayer'. Type: <see cref="PrefabResource"></see>" />
    		/// </summary>
    		public static PrefabResource GamePlayer {
    			// GamePlayer is a PrefabResource rather than Resource<GameObject>, so the cast
    			// here has to match the PrefabResource entry at position 4.
    			get { return (PrefabResource)__ts_internal_resources[4]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'GameCharacter'. Type: <see cref="PrefabResource"></see>" />
    		/// </summary>
    		public static PrefabResource GameCharacter {
    			get { return (PrefabResource)__ts_internal_resources[5]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'rg_title_bold SDF_shadow'. Type: <see cref="Material"></see>" />
    		/// </summary>
    		public static Resource<Material> rg_title_bold_SDF_shadow {
    			get { return (Resource<Material>)__ts_internal_resources[6]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'Music - Ingame_v1_Loop'. Type: <see cref="AudioClip"></see>" />
    		/// </summary>
    		public static Resource<AudioClip> Music_Ingame_v1_Loop {
    			get { return (Resource<AudioClip>)__ts_internal_resources[7]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'rg_text_bold SDF_shadow'. Type: <see cref="Material"></see>" />
    		/// </summary>
    		public static Resource<Material> rg_text_bold_SDF_shadow {
    			get { return (Resource<Material>)__ts_internal_resources[8]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'Localization'. Type: <see cref="TextAsset"></see>" />
    		/// </summary>
    		public static Resource<TextAsset> Localization {
    			get { return (Resource<TextAsset>)__ts_internal_resources[9]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'rg_title_bold SDF_outline'. Type: <see cref="Material"></see>" />
    		/// </summary>
    		public static Resource<Material> rg_title_bold_SDF_outline {
    			get { return (Resource<Material>)__ts_internal_resources[10]; }
    		}
    		/// <summary>
    		/// Direct reference to the resource at 'CurrencyIncrease_Start'. Type: <see cref="AudioClip"></see>" />
    		/// </summary>
    		public static Resource<AudioClip> CurrencyIncrease_Start {
    			get { return (Resource<AudioClip>)__ts_internal_resources[11]; }
    		}
    	#endregion
    	#region Protected Methods
    	/// <summary>
    	/// Stays null until GetContentsRecursive first runs. After that it holds the same List on
    	/// every call.
    	/// </summary>
    	static IList<IResource> __ts_internal_recursiveLookupCache;
    	#endregion
    	#region Public Methods
    	/// <summary>
    	/// Returns the shared read-only array itself, not a copy. It holds only the 12 root entries
    	/// and no nested folder.
    	/// </summary>
    	public static IList<IResource> GetContents() {
        	return __ts_internal_resources;
        }
    	
        /// <summary>
        /// Builds the full list once and reuses it afterwards. Every source list is fixed, so the
        /// cached result never goes stale. Two threads calling this together before the cache is
        /// set may each build a list; the last assignment wins, and both lists hold the same
        /// entries.
        /// </summary>
        public static IList<IResource> GetContentsRecursive() {
        	// The null test is the only marker for "built". An empty list is never produced here,
        	// because the root alone has 12 entries.
        	if (__ts_internal_recursiveLookupCache != null)
        		return __ts_internal_recursiveLookupCache;
        	
    		// A plain List is used because the combined result needs AddRange. Unlike GetContents,
    		// this list is mutable and shared by all callers, so they must not modify it.
    		List<IResource> resources = new List<IResource>();
    		// Root entries come first, then each folder in the order below. Callers that index
    		// into the result depend on this order.
    		resources.AddRange(GetContents());
    		// The total is 12 root entries plus 28, 150, 7, 59, 11, 7, 4, 5, 12, 4, 2, 2, 2, 3 and
    		// 3 from the folders, which gives 311.
    		resources.AddRange(RGResources.SagaMapLevels.GetContentsRecursive());
    		resources.AddRange(RGResources.CountryFlags.GetContentsRecursive());
    		resources.AddRange(RGResources.StadiumImages.GetContentsRecursive());
    		resources.AddRange(RGResources.AchievementIcons.GetContentsRecursive());
    		// LanguageFlags shares names such as flag_de, flag_en and flag_fr with CountryFlags.
    		// The paths differ, so tell entries apart by path or by folder class, not by name.
    		resources.AddRange(RGResources.LanguageFlags.GetContentsRecursive());
    		// BagIcons and BagPrefabs both hold entries named VIPBag, PremiumBag and StandardBag,
    		// but with different types. A lookup by name alone on the recursive list can therefore
    		// match more than one entry.
    		resources.AddRange(RGResources.BagIcons.GetContentsRecursive());
    		resources.AddRange(RGResources.BagPrefabs.GetContentsRecursive());
    		resources.AddRange(RGResources.Configs.GetContentsRecursive());
    		resources.AddRange(RGResources.ShopIcons.GetContentsRecursive());
    		resources.AddRange(RGResources.RewardedVideoIcons.GetContentsRecursive());
    		resources.AddRange(RGResources.CurrencyIcons.GetContentsRecursive());
    		resources.AddRange(RGResources.RacketRewardsIcons.GetContentsRecursive());
    		resources.AddRange(RGResources.TournamentCups.GetContentsRecursive());
    		resources.AddRange(RGResources.StarterPackIcons.GetContentsRecursive());
    		resources.AddRange(RGResources.LeaderboardMedals.GetContentsRecursive());
            // The list is stored before it is returned, so every later call skips the rebuild.
            __ts_internal_recursiveLookupCache = resources;
            return __ts_internal_recursiveLookupCache;
        }
        
        /// <summary>
        /// Filters the direct contents by asset type through TypeSafeUtil and returns a new list on
        /// each call. If no entry has that type, the result is empty, not null. For example,
        /// GetContents&lt;AudioClip&gt;() yields the 5 audio entries at the root.
        /// </summary>
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
        
        /// <summary>
        /// Applies the same type filter to the combined 311-entry list. For example, every Sprite
        /// across all the folders comes back in one list.
        /// </summary>
        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }
        /// <summary>
        /// Unloads all resources.
        /// </summary>
        public static void UnloadAll() {
        	// Affects only the 12 root entries. Assets in the nested folder classes stay loaded
        	// until their own UnloadAll runs.
        	TypeSafeUtil.UnloadAll(GetContents());
        }
        /// <summary>
        /// Unloads all resources and all resources of all nested resource folders recursively
        /// </summary>
        void UnloadAllRecursive() {
        	// Goes through the cached recursive list, so it covers the root and all 15 folders in
        	// one pass.
        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }
        #endregion
    	
    	// RESOURCE FANTASY START -- RESOURCE CATEGORIES
    	#region Resource Categories
    		#region Resources SagaMapLevels
    		/// <summary>
    		/// This class was auto-generated from the folder at "SagaMapLevels" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class SagaMapLevels {
    			
    			/// <summary>
    			/// The private constructor leaves only static members, the same as the root class.
    			/// </summary>
    			private SagaMapLevels() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Entries are in file-system order, not level order: position 0 is Level3 and
    			/// Level0 sits at position 19. A property name or index gives no level number, so
    			/// use the named property, not a computed index.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level3", "SagaMapLevels/Level3"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level23", "SagaMapLevels/Level23"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level18", "SagaMapLevels/Level18"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level20", "SagaMapLevels/Level20"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level19", "SagaMapLevels/Level19"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level5", "SagaMapLevels/Level5"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level12", "SagaMapLevels/Level12"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level4", "SagaMapLevels/Level4"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level7", "SagaMapLevels/Level7"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level8", "SagaMapLevels/Level8"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level21", "SagaMapLevels/Level21"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level11", "SagaMapLevels/Level11"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level24", "SagaMapLevels/Level24"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level22", "SagaMapLevels/Level22"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level2", "SagaMapLevels/Level2"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level27", "SagaMapLevels/Level27"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level25", "SagaMapLevels/Level25"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level6", "SagaMapLevels/Level6"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level10", "SagaMapLevels/Level10"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level0", "SagaMapLevels/Level0"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level9", "SagaMapLevels/Level9"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level16", "SagaMapLevels/Level16"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level14", "SagaMapLevels/Level14"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level15", "SagaMapLevels/Level15"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level17", "SagaMapLevels/Level17"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level13", "SagaMapLevels/Level13"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level26", "SagaMapLevels/Level26"),
    				new Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>("Level1", "SagaMapLevels/Level1"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level3.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level3 {
    					// Position 0 is Level3. The number in the property name does not match the
    					// array index.
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level23.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level23 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level18.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level18 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level20.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level20 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level19.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level19 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level5.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level5 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level12.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level12 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[6]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level4.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level4 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[7]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level7.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level7 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[8]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level8.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level8 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[9]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level21.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level21 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[10]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level11.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level11 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[11]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level24.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level24 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[12]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level22.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level22 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[13]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level2.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level2 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[14]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level27.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level27 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[15]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level25.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level25 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[16]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level6.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level6 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[17]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level10.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level10 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[18]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level0.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level0 {
    					// Level0 is read from position 19. Keep this in step with the array if
    					// entries change.
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[19]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level9.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level9 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[20]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level16.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level16 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[21]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level14.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level14 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[22]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level15.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level15 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[23]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level17.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level17 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[24]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level13.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level13 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[25]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level26.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level26 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[26]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'SagaMapLevels/Level1.asset'. Type: <see cref="Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo"></see>" />
    				/// </summary>
    				public static Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo> Level1 {
    					get { return (Resource<Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo>)__ts_internal_resources[27]; }
    				}
    			#endregion
    			#region Protected Methods
    			/// <summary>
    			/// Filled on first use by GetContentsRecursive. This folder has no subfolders, so
    			/// the cache only mirrors the direct list.
    			/// </summary>
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        /// <summary>
    	        /// With no nested folders, the result holds exactly the 28 direct entries in the
    	        /// same order, as a separate mutable List.
    	        /// </summary>
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        /// <summary>
    	        /// The filter returns a new list each call. Asking for a type other than LevelInfo
    	        /// gives an empty list.
    	        /// </summary>
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	// Unloads only the level assets listed here. The root and the other folders
    	        	// are untouched.
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources CountryFlags
    		/// <summary>
    		/// This class was auto-generated from the folder at "CountryFlags" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class CountryFlags {
    			
    			private CountryFlags() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// 150 sprite entries. Every property below reads a fixed position, so this order
    			/// must stay as it is.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("flag_gq", "CountryFlags/flag_gq"),
    				new Resource<Sprite>("flag_cg", "CountryFlags/flag_cg"),
    				new Resource<Sprite>("flag_ch", "CountryFlags/flag_ch"),
    				new Resource<Sprite>("flag_jp", "CountryFlags/flag_jp"),
    				new Resource<Sprite>("flag_us", "CountryFlags/flag_us"),
    				new Resource<Sprite>("flag_sk", "CountryFlags/flag_sk"),
    				new Resource<Sprite>("flag_kz", "CountryFlags/flag_kz"),
    				new Resource<Sprite>("flag_cd", "CountryFlags/flag_cd"),
    				new Resource<Sprite>("flag_es", "CountryFlags/flag_es"),
    				new Resource<Sprite>("flag_mw", "CountryFlags/flag_mw"),
    				new Resource<Sprite>("flag_bb", "CountryFlags/flag_bb"),
    				new Resource<Sprite>("flag_mn", "CountryFlags/flag_mn"),
    				new Resource<Sprite>("flag_sn", "CountryFlags/flag_sn"),
    				new Resource<Sprite>("flag_hn", "CountryFlags/flag_hn"),
    				new Resource<Sprite>("flag_zm", "CountryFlags/flag_zm"),
    				new Resource<Sprite>("flag_nz", "CountryFlags/flag_nz"),
    				new Resource<Sprite>("flag_de", "CountryFlags/flag_de"),
    				new Resource<Sprite>("flag_bf", "CountryFlags/flag_bf"),
    				new Resource<Sprite>("flag_fi", "CountryFlags/flag_fi"),
    				new Resource<Sprite>("flag_tz", "CountryFlags/flag_tz"),
    				new Resource<Sprite>("flag_bo", "CountryFlags/flag_bo"),
    				new Resource<Sprite>("flag_pk", "CountryFlags/flag_pk"),
    				new Resource<Sprite>("flag_az", "CountryFlags/flag_az"),
    				new Resource<Sprite>("flag_dm", "CountryFlags/flag_dm"),
    				new Resource<Sprite>("flag_gb", "CountryFlags/flag_gb"),
    				new Resource<Sprite>("flag_sg", "CountryFlags/flag_sg"),
    				new Resource<Sprite>("flag_hu", "CountryFlags/flag_hu"),
    				new Resource<Sprite>("flag_gm", "CountryFlags/flag_gm"),
    				new Resource<Sprite>("flag_md", "CountryFlags/flag_md"),
    				new Resource<Sprite>("flag_qa", "CountryFlags/flag_qa"),
    				new Resource<Sprite>("flag_si", "CountryFlags/flag_si"),
    				new Resource<Sprite>("flag_py", "CountryFlags/flag_py"),
    				new Resource<Sprite>("flag_ma", "CountryFlags/flag_ma"),
    				new Resource<Sprite>("flag_it", "CountryFlags/flag_it"),
    				new Resource<Sprite>("flag_kw", "CountryFlags/flag_kw"),
    				new Resource<Sprite>("flag_bg", "CountryFlags/flag_bg"),
    				new Resource<Sprite>("flag_mg", "CountryFlags/flag_mg"),
    				new Resource<Sprite>("flag_en", "CountryFlags/flag_en"),
    				new Resource<Sprite>("flag_cz", "CountryFlags/flag_cz"),
    				new Resource<Sprite>("flag_ru", "CountryFlags/flag_ru"),
    				new Resource<Sprite>("flag_vc", "CountryFlags/flag_vc"),
    				new Resource<Sprite>("flag_lb", "CountryFlags/flag_lb"),
    				new Resource<Sprite>("flag_ae", "CountryFlags/flag_ae"),
    				new Resource<Sprite>("flag_be", "CountryFlags/flag_be"),
    				new Resource<Sprite>("flag_pg", "CountryFlags/flag_pg"),
    				new Resource<Sprite>("flag_bh", "CountryFlags/flag_bh"),
    				new Resource<Sprite>("flag_ec", "CountryFlags/flag_ec"),
    				new Resource<Sprite>("flag_tt", "CountryFlags/flag_tt"),
    				new Resource<Sprite>("flag_bz", "CountryFlags/flag_bz"),
    				new Resource<Sprite>("flag_is", "CountryFlags/flag_is"),
    				new Resource<Sprite>("flag_ve", "CountryFlags/flag_ve"),
    				new Resource<Sprite>("flag_gw", "CountryFlags/flag_gw"),
    				new Resource<Sprite>("flag_by", "CountryFlags/flag_by"),
    				new Resource<Sprite>("flag_dk", "CountryFlags/flag_dk"),
    				new Resource<Sprite>("flag_me", "CountryFlags/flag_me"),
    				new Resource<Sprite>("flag_cy", "CountryFlags/flag_cy"),
    				new Resource<Sprite>("flag_hr", "CountryFlags/flag_hr"),
    				new Resource<Sprite>("flag_kr", "CountryFlags/flag_kr"),
    				new Resource<Sprite>("flag_ml", "CountryFlags/flag_ml"),
    				new Resource<Sprite>("flag_om", "CountryFlags/flag_om"),
    				new Resource<Sprite>("flag_sl", "CountryFlags/flag_sl"),
    				new Resource<Sprite>("flag_gr", "CountryFlags/flag_gr"),
    				new Resource<Sprite>("flag_se", "CountryFlags/flag_se"),
    				new Resource<Sprite>("flag_au", "CountryFlags/flag_au"),
    				new Resource<Sprite>("flag_ee", "CountryFlags/flag_ee"),
    				new Resource<Sprite>("flag_pe", "CountryFlags/flag_pe"),
    				new Resource<Sprite>("flag_tm", "CountryFlags/flag_tm"),
    				new Resource<Sprite>("flag_lt", "CountryFlags/flag_lt"),
    				new Resource<Sprite>("flag_fm", "CountryFlags/flag_fm"),
    				new Resource<Sprite>("flag_la", "CountryFlags/flag_la"),
    				new Resource<Sprite>("flag_eg", "CountryFlags/flag_eg"),
    				new Resource<Sprite>("flag_bw", "CountryFlags/flag_bw"),
    				new Resource<Sprite>("flag_fj", "CountryFlags/flag_fj"),
    				new Resource<Sprite>("flag_il", "CountryFlags/flag_il"),
    				new Resource<Sprite>("flag_ie", "CountryFlags/flag_ie"),
    				new Resource<Sprite>("flag_in", "CountryFlags/flag_in"),
    				new Resource<Sprite>("flag_kh", "CountryFlags/flag_kh"),
    				new Resource<Sprite>("flag_mm", "CountryFlags/flag_mm"),
    				new Resource<Sprite>("flag_za", "CountryFlags/flag_za"),
    				new Resource<Sprite>("flag_nl", "CountryFlags/flag_nl"),
    				new Resource<Sprite>("flag_dz", "CountryFlags/flag_dz"),
    				new Resource<Sprite>("flag_ag", "CountryFlags/flag_ag"),
    				new Resource<Sprite>("flag_at", "CountryFlags/flag_at"),
    				new Resource<Sprite>("flag_lv", "CountryFlags/flag_lv"),
    				new Resource<Sprite>("flag_ro", "CountryFlags/flag_ro"),
    				new Resource<Sprite>("flag_na", "CountryFlags/flag_na"),
    				new Resource<Sprite>("flag_lr", "CountryFlags/flag_lr"),
    				new Resource<Sprite>("flag_gt", "CountryFlags/flag_gt"),
    				new Resource<Sprite>("flag_tr", "CountryFlags/flag_tr"),
    				new Resource<Sprite>("flag_lk", "CountryFlags/flag_lk"),
    				new Resource<Sprite>("flag_al", "CountryFlags/flag_al"),
    				new Resource<Sprite>("flag_bs", "CountryFlags/flag_bs"),
    				new Resource<Sprite>("flag_pt", "CountryFlags/flag_pt"),
    				new Resource<Sprite>("flag_mk", "CountryFlags/flag_mk"),
    				new Resource<Sprite>("flag_st", "CountryFlags/flag_st"),
    				new Resource<Sprite>("flag_ph", "CountryFlags/flag_ph"),
    				new Resource<Sprite>("flag_tj", "CountryFlags/flag_tj"),
    				new Resource<Sprite>("flag_ne", "CountryFlags/flag_ne"),
    				new Resource<Sprite>("flag_pl", "CountryFlags/flag_pl"),
    				new Resource<Sprite>("flag_sz", "CountryFlags/flag_sz"),
    				new Resource<Sprite>("flag_am", "CountryFlags/flag_am"),
    				new Resource<Sprite>("flag_ni", "CountryFlags/flag_ni"),
    				new Resource<Sprite>("flag_gd", "CountryFlags/flag_gd"),
    				new Resource<Sprite>("flag_ug", "CountryFlags/flag_ug"),
    				new Resource<Sprite>("flag_bn", "CountryFlags/flag_bn"),
    				new Resource<Sprite>("flag_cl", "CountryFlags/flag_cl"),
    				new Resource<Sprite>("flag_mz", "CountryFlags/flag_mz"),
    				new Resource<Sprite>("flag_jm", "CountryFlags/flag_jm"),
    				new Resource<Sprite>("flag_bt", "CountryFlags/flag_bt"),
    				new Resource<Sprite>("flag_mx", "CountryFlags/flag_mx"),
    				new Resource<Sprite>("flag_do", "CountryFlags/flag_do"),
    				new Resource<Sprite>("flag_ua", "CountryFlags/flag_ua"),
    				new Resource<Sprite>("flag_pa", "CountryFlags/flag_pa"),
    				new Resource<Sprite>("flag_tw", "CountryFlags/flag_tw"),
    				new Resource<Sprite>("flag_sa", "CountryFlags/flag_sa"),
    				new Resource<Sprite>("flag_np", "CountryFlags/flag_np"),
    				new Resource<Sprite>("flag_co", "CountryFlags/flag_co"),
    				new Resource<Sprite>("flag_br", "CountryFlags/flag_br"),
    				new Resource<Sprite>("flag_gn", "CountryFlags/flag_gn"),
    				new Resource<Sprite>("flag_hk", "CountryFlags/flag_hk"),
    				new Resource<Sprite>("flag_vn", "CountryFlags/flag_vn"),
    				new Resource<Sprite>("flag_mu", "CountryFlags/flag_mu"),
    				new Resource<Sprite>("flag_jo", "CountryFlags/flag_jo"),
    				new Resource<Sprite>("flag_sv", "CountryFlags/flag_sv"),
    				new Resource<Sprite>("flag_pw", "CountryFlags/flag_pw"),
    				new Resource<Sprite>("flag_my", "CountryFlags/flag_my"),
    				new Resource<Sprite>("flag_ke", "CountryFlags/flag_ke"),
    				new Resource<Sprite>("flag_ar", "CountryFlags/flag_ar"),
    				new Resource<Sprite>("flag_th", "CountryFlags/flag_th"),
    				new Resource<Sprite>("flag_bj", "CountryFlags/flag_bj"),
    				new Resource<Sprite>("flag_cf", "CountryFlags/flag_cf"),
    				new Resource<Sprite>("flag_td", "CountryFlags/flag_td"),
    				new Resource<Sprite>("flag_zw", "CountryFlags/flag_zw"),
    				new Resource<Sprite>("flag_sr", "CountryFlags/flag_sr"),
    				new Resource<Sprite>("flag_ca", "CountryFlags/flag_ca"),
    				new Resource<Sprite>("flag_cv", "CountryFlags/flag_cv"),
    				new Resource<Sprite>("flag_mr", "CountryFlags/flag_mr"),
    				new Resource<Sprite>("flag_tn", "CountryFlags/flag_tn"),
    				new Resource<Sprite>("flag_id", "CountryFlags/flag_id"),
    				new Resource<Sprite>("flag_no", "CountryFlags/flag_no"),
    				new Resource<Sprite>("flag_uz", "CountryFlags/flag_uz"),
    				new Resource<Sprite>("flag_gh", "CountryFlags/flag_gh"),
    				new Resource<Sprite>("flag_mt", "CountryFlags/flag_mt"),
    				new Resource<Sprite>("flag_cn", "CountryFlags/flag_cn"),
    				new Resource<Sprite>("flag_lu", "CountryFlags/flag_lu"),
    				new Resource<Sprite>("flag_fr", "CountryFlags/flag_fr"),
    				new Resource<Sprite>("flag_gy", "CountryFlags/flag_gy"),
    				new Resource<Sprite>("flag_sc", "CountryFlags/flag_sc"),
    				new Resource<Sprite>("flag_cr", "CountryFlags/flag_cr"),
    				new Resource<Sprite>("flag_kg", "CountryFlags/flag_kg"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gq.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gq {
    					// Position 0 is flag_gq. Properties are matched to positions, not to
    					// alphabetical order.
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cg {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ch.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ch {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_jp.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_jp {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_us.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_us {
    					get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sk {
    					get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_kz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_kz {
    					get { return (Resource<Sprite>)__ts_internal_resources[6]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cd.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cd {
    					get { return (Resource<Sprite>)__ts_internal_resources[7]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_es.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_es {
    					get { return (Resource<Sprite>)__ts_internal_resources[8]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mw {
    					get { return (Resource<Sprite>)__ts_internal_resources[9]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bb.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bb {
    					get { return (Resource<Sprite>)__ts_internal_resources[10]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mn {
    					get { return (Resource<Sprite>)__ts_internal_resources[11]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sn {
    					get { return (Resource<Sprite>)__ts_internal_resources[12]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_hn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_hn {
    					get { return (Resource<Sprite>)__ts_internal_resources[13]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_zm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_zm {
    					get { return (Resource<Sprite>)__ts_internal_resources[14]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_nz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_nz {
    					get { return (Resource<Sprite>)__ts_internal_resources[15]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_de.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_de {
    					get { return (Resource<Sprite>)__ts_internal_resources[16]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bf.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bf {
    					get { return (Resource<Sprite>)__ts_internal_resources[17]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_fi.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_fi {
    					get { return (Resource<Sprite>)__ts_internal_resources[18]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tz {
    					get { return (Resource<Sprite>)__ts_internal_resources[19]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bo.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bo {
    					get { return (Resource<Sprite>)__ts_internal_resources[20]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pk {
    					get { return (Resource<Sprite>)__ts_internal_resources[21]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_az.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_az {
    					get { return (Resource<Sprite>)__ts_internal_resources[22]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_dm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_dm {
    					get { return (Resource<Sprite>)__ts_internal_resources[23]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gb.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gb {
    					get { return (Resource<Sprite>)__ts_internal_resources[24]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sg {
    					get { return (Resource<Sprite>)__ts_internal_resources[25]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_hu.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_hu {
    					get { return (Resource<Sprite>)__ts_internal_resources[26]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gm {
    					get { return (Resource<Sprite>)__ts_internal_resources[27]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_md.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_md {
    					get { return (Resource<Sprite>)__ts_internal_resources[28]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_qa.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_qa {
    					get { return (Resource<Sprite>)__ts_internal_resources[29]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_si.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_si {
    					get { return (Resource<Sprite>)__ts_internal_resources[30]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_py.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_py {
    					get { return (Resource<Sprite>)__ts_internal_resources[31]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ma.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ma {
    					get { return (Resource<Sprite>)__ts_internal_resources[32]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_it.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_it {
    					get { return (Resource<Sprite>)__ts_internal_resources[33]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_kw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_kw {
    					get { return (Resource<Sprite>)__ts_internal_resources[34]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bg {
    					get { return (Resource<Sprite>)__ts_internal_resources[35]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mg {
    					get { return (Resource<Sprite>)__ts_internal_resources[36]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_en.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_en {
    					// flag_en lives here at position 37 and again in LanguageFlags at position
    					// 4. These are two different resources, because their paths differ.
    					get { return (Resource<Sprite>)__ts_internal_resources[37]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cz {
    					get { return (Resource<Sprite>)__ts_internal_resources[38]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ru.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ru {
    					get { return (Resource<Sprite>)__ts_internal_resources[39]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_vc.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_vc {
    					get { return (Resource<Sprite>)__ts_internal_resources[40]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_lb.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_lb {
    					get { return (Resource<Sprite>)__ts_internal_resources[41]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ae.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ae {
    					get { return (Resource<Sprite>)__ts_internal_resources[42]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_be.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_be {
    					get { return (Resource<Sprite>)__ts_internal_resources[43]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pg {
    					get { return (Resource<Sprite>)__ts_internal_resources[44]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bh.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bh {
    					get { return (Resource<Sprite>)__ts_internal_resources[45]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ec.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ec {
    					get { return (Resource<Sprite>)__ts_internal_resources[46]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tt {
    					get { return (Resource<Sprite>)__ts_internal_resources[47]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bz {
    					get { return (Resource<Sprite>)__ts_internal_resources[48]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_is.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_is {
    					get { return (Resource<Sprite>)__ts_internal_resources[49]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ve.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ve {
    					get { return (Resource<Sprite>)__ts_internal_resources[50]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gw {
    					get { return (Resource<Sprite>)__ts_internal_resources[51]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_by.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_by {
    					get { return (Resource<Sprite>)__ts_internal_resources[52]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_dk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_dk {
    					get { return (Resource<Sprite>)__ts_internal_resources[53]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_me.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_me {
    					get { return (Resource<Sprite>)__ts_internal_resources[54]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cy.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cy {
    					get { return (Resource<Sprite>)__ts_internal_resources[55]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_hr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_hr {
    					get { return (Resource<Sprite>)__ts_internal_resources[56]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_kr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_kr {
    					get { return (Resource<Sprite>)__ts_internal_resources[57]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ml.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ml {
    					get { return (Resource<Sprite>)__ts_internal_resources[58]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_om.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_om {
    					get { return (Resource<Sprite>)__ts_internal_resources[59]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sl.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sl {
    					get { return (Resource<Sprite>)__ts_internal_resources[60]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gr {
    					get { return (Resource<Sprite>)__ts_internal_resources[61]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_se.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_se {
    					get { return (Resource<Sprite>)__ts_internal_resources[62]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_au.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_au {
    					get { return (Resource<Sprite>)__ts_internal_resources[63]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ee.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ee {
    					get { return (Resource<Sprite>)__ts_internal_resources[64]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pe.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pe {
    					get { return (Resource<Sprite>)__ts_internal_resources[65]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tm {
    					get { return (Resource<Sprite>)__ts_internal_resources[66]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_lt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_lt {
    					get { return (Resource<Sprite>)__ts_internal_resources[67]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_fm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_fm {
    					get { return (Resource<Sprite>)__ts_internal_resources[68]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_la.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_la {
    					get { return (Resource<Sprite>)__ts_internal_resources[69]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_eg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_eg {
    					get { return (Resource<Sprite>)__ts_internal_resources[70]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bw {
    					get { return (Resource<Sprite>)__ts_internal_resources[71]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_fj.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_fj {
    					get { return (Resource<Sprite>)__ts_internal_resources[72]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_il.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_il {
    					get { return (Resource<Sprite>)__ts_internal_resources[73]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ie.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ie {
    					get { return (Resource<Sprite>)__ts_internal_resources[74]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_in.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_in {
    					get { return (Resource<Sprite>)__ts_internal_resources[75]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_kh.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_kh {
    					get { return (Resource<Sprite>)__ts_internal_resources[76]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mm {
    					get { return (Resource<Sprite>)__ts_internal_resources[77]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_za.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_za {
    					get { return (Resource<Sprite>)__ts_internal_resources[78]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_nl.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_nl {
    					get { return (Resource<Sprite>)__ts_internal_resources[79]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_dz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_dz {
    					get { return (Resource<Sprite>)__ts_internal_resources[80]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ag {
    					get { return (Resource<Sprite>)__ts_internal_resources[81]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_at.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_at {
    					get { return (Resource<Sprite>)__ts_internal_resources[82]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_lv.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_lv {
    					get { return (Resource<Sprite>)__ts_internal_resources[83]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ro.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ro {
    					get { return (Resource<Sprite>)__ts_internal_resources[84]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_na.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_na {
    					get { return (Resource<Sprite>)__ts_internal_resources[85]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_lr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_lr {
    					get { return (Resource<Sprite>)__ts_internal_resources[86]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gt {
    					get { return (Resource<Sprite>)__ts_internal_resources[87]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tr {
    					get { return (Resource<Sprite>)__ts_internal_resources[88]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_lk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_lk {
    					get { return (Resource<Sprite>)__ts_internal_resources[89]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_al.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_al {
    					get { return (Resource<Sprite>)__ts_internal_resources[90]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bs.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bs {
    					get { return (Resource<Sprite>)__ts_internal_resources[91]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pt {
    					get { return (Resource<Sprite>)__ts_internal_resources[92]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mk {
    					get { return (Resource<Sprite>)__ts_internal_resources[93]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_st.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_st {
    					get { return (Resource<Sprite>)__ts_internal_resources[94]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ph.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ph {
    					get { return (Resource<Sprite>)__ts_internal_resources[95]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tj.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tj {
    					get { return (Resource<Sprite>)__ts_internal_resources[96]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ne.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ne {
    					get { return (Resource<Sprite>)__ts_internal_resources[97]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pl.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pl {
    					get { return (Resource<Sprite>)__ts_internal_resources[98]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sz {
    					get { return (Resource<Sprite>)__ts_internal_resources[99]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_am.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_am {
    					get { return (Resource<Sprite>)__ts_internal_resources[100]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ni.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ni {
    					get { return (Resource<Sprite>)__ts_internal_resources[101]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gd.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gd {
    					get { return (Resource<Sprite>)__ts_internal_resources[102]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ug.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ug {
    					get { return (Resource<Sprite>)__ts_internal_resources[103]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bn {
    					get { return (Resource<Sprite>)__ts_internal_resources[104]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cl.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cl {
    					get { return (Resource<Sprite>)__ts_internal_resources[105]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mz {
    					get { return (Resource<Sprite>)__ts_internal_resources[106]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_jm.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_jm {
    					get { return (Resource<Sprite>)__ts_internal_resources[107]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bt {
    					get { return (Resource<Sprite>)__ts_internal_resources[108]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mx.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mx {
    					get { return (Resource<Sprite>)__ts_internal_resources[109]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_do.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_do {
    					get { return (Resource<Sprite>)__ts_internal_resources[110]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ua.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ua {
    					get { return (Resource<Sprite>)__ts_internal_resources[111]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pa.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pa {
    					get { return (Resource<Sprite>)__ts_internal_resources[112]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tw {
    					get { return (Resource<Sprite>)__ts_internal_resources[113]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sa.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sa {
    					get { return (Resource<Sprite>)__ts_internal_resources[114]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_np.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_np {
    					get { return (Resource<Sprite>)__ts_internal_resources[115]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_co.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_co {
    					get { return (Resource<Sprite>)__ts_internal_resources[116]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_br.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_br {
    					get { return (Resource<Sprite>)__ts_internal_resources[117]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gn {
    					get { return (Resource<Sprite>)__ts_internal_resources[118]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_hk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_hk {
    					get { return (Resource<Sprite>)__ts_internal_resources[119]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_vn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_vn {
    					get { return (Resource<Sprite>)__ts_internal_resources[120]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mu.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mu {
    					get { return (Resource<Sprite>)__ts_internal_resources[121]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_jo.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_jo {
    					get { return (Resource<Sprite>)__ts_internal_resources[122]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sv.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sv {
    					get { return (Resource<Sprite>)__ts_internal_resources[123]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_pw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pw {
    					get { return (Resource<Sprite>)__ts_internal_resources[124]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_my.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_my {
    					get { return (Resource<Sprite>)__ts_internal_resources[125]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ke.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ke {
    					get { return (Resource<Sprite>)__ts_internal_resources[126]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ar.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ar {
    					get { return (Resource<Sprite>)__ts_internal_resources[127]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_th.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_th {
    					get { return (Resource<Sprite>)__ts_internal_resources[128]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_bj.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_bj {
    					get { return (Resource<Sprite>)__ts_internal_resources[129]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cf.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cf {
    					get { return (Resource<Sprite>)__ts_internal_resources[130]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_td.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_td {
    					get { return (Resource<Sprite>)__ts_internal_resources[131]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_zw.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_zw {
    					get { return (Resource<Sprite>)__ts_internal_resources[132]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sr {
    					get { return (Resource<Sprite>)__ts_internal_resources[133]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_ca.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_ca {
    					get { return (Resource<Sprite>)__ts_internal_resources[134]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cv.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cv {
    					get { return (Resource<Sprite>)__ts_internal_resources[135]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mr {
    					get { return (Resource<Sprite>)__ts_internal_resources[136]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_tn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_tn {
    					get { return (Resource<Sprite>)__ts_internal_resources[137]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_id.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_id {
    					get { return (Resource<Sprite>)__ts_internal_resources[138]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_no.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_no {
    					get { return (Resource<Sprite>)__ts_internal_resources[139]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_uz.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_uz {
    					get { return (Resource<Sprite>)__ts_internal_resources[140]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gh.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gh {
    					get { return (Resource<Sprite>)__ts_internal_resources[141]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_mt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_mt {
    					get { return (Resource<Sprite>)__ts_internal_resources[142]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cn.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cn {
    					get { return (Resource<Sprite>)__ts_internal_resources[143]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_lu.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_lu {
    					get { return (Resource<Sprite>)__ts_internal_resources[144]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_fr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_fr {
    					get { return (Resource<Sprite>)__ts_internal_resources[145]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_gy.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_gy {
    					get { return (Resource<Sprite>)__ts_internal_resources[146]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_sc.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_sc {
    					get { return (Resource<Sprite>)__ts_internal_resources[147]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_cr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_cr {
    					get { return (Resource<Sprite>)__ts_internal_resources[148]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CountryFlags/flag_kg.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_kg {
    					// The last index is 149, which matches the 150 entries above. An index at
    					// or past Count throws ArgumentOutOfRangeException.
    					get { return (Resource<Sprite>)__ts_internal_resources[149]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        /// <summary>
    	        /// No subfolders, so this yields the 150 direct entries.
    	        /// </summary>
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources StadiumImages
    		/// <summary>
    		/// This class was auto-generated from the folder at "StadiumImages" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class StadiumImages {
    			
    			private StadiumImages() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Seven court sprites. The property names below rely on this exact order.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("CourtSuzanneLenglen", "StadiumImages/CourtSuzanneLenglen"),
    				new Resource<Sprite>("CourtNO1", "StadiumImages/CourtNO1"),
    				new Resource<Sprite>("CourtLondon", "StadiumImages/CourtLondon"),
    				new Resource<Sprite>("CourtUS", "StadiumImages/CourtUS"),
    				new Resource<Sprite>("CourtAnnexe", "StadiumImages/CourtAnnexe"),
    				new Resource<Sprite>("CourtPhilippeChatrier", "StadiumImages/CourtPhilippeChatrier"),
    				new Resource<Sprite>("CourtAnnexe2", "StadiumImages/CourtAnnexe2"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtSuzanneLenglen.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtSuzanneLenglen {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtNO1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtNO1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtLondon.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtLondon {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtUS.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtUS {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtAnnexe.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtAnnexe {
    					get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtPhilippeChatrier.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtPhilippeChatrier {
    					get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StadiumImages/CourtAnnexe2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CourtAnnexe2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[6]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources AchievementIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "AchievementIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class AchievementIcons {
    			
    			private AchievementIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// 59 achievement sprites in file-system order. Numbers inside a name, such as
    			/// ReachLevel5, are not indexes.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("Win10GamesCourt5", "AchievementIcons/Win10GamesCourt5"),
    				new Resource<Sprite>("Open5VIPBag", "AchievementIcons/Open5VIPBag"),
    				new Resource<Sprite>("Open10PremiumBag", "AchievementIcons/Open10PremiumBag"),
    				new Resource<Sprite>("PlayGames5", "AchievementIcons/PlayGames5"),
    				new Resource<Sprite>("BuyPremiumBagDiscount", "AchievementIcons/BuyPremiumBagDiscount"),
    				new Resource<Sprite>("Open50PremiumBag", "AchievementIcons/Open50PremiumBag"),
    				new Resource<Sprite>("BuyVIPBagDiscount", "AchievementIcons/BuyVIPBagDiscount"),
    				new Resource<Sprite>("Make50Ace", "AchievementIcons/Make50Ace"),
    				new Resource<Sprite>("Win50GamesCourt1", "AchievementIcons/Win50GamesCourt1"),
    				new Resource<Sprite>("ReachLevel85", "AchievementIcons/ReachLevel85"),
    				new Resource<Sprite>("Win5GamesCourt4", "AchievementIcons/Win5GamesCourt4"),
    				new Resource<Sprite>("CompleteTutorialOne", "AchievementIcons/CompleteTutorialOne"),
    				new Resource<Sprite>("ReachLevel5", "AchievementIcons/ReachLevel5"),
    				new Resource<Sprite>("ReachLevel45", "AchievementIcons/ReachLevel45"),
    				new Resource<Sprite>("Win5GamesCourt1", "AchievementIcons/Win5GamesCourt1"),
    				new Resource<Sprite>("WinGame", "AchievementIcons/WinGame"),
    				new Resource<Sprite>("ReachLevel35", "AchievementIcons/ReachLevel35"),
    				new Resource<Sprite>("Win10GamesCourt2", "AchievementIcons/Win10GamesCourt2"),
    				new Resource<Sprite>("PlayGames100", "AchievementIcons/PlayGames100"),
    				new Resource<Sprite>("Win5GamesCourt2", "AchievementIcons/Win5GamesCourt2"),
    				new Resource<Sprite>("CollectRackets10", "AchievementIcons/CollectRackets10"),
    				new Resource<Sprite>("ReachLevel10", "AchievementIcons/ReachLevel10"),
    				new Resource<Sprite>("CompleteTutorialTwo", "AchievementIcons/CompleteTutorialTwo"),
    				new Resource<Sprite>("Open50StandardBag", "AchievementIcons/Open50StandardBag"),
    				new Resource<Sprite>("BuyStandardBagDiscount", "AchievementIcons/BuyStandardBagDiscount"),
    				new Resource<Sprite>("Open5StandardBag", "AchievementIcons/Open5StandardBag"),
    				new Resource<Sprite>("Open50VIPBag", "AchievementIcons/Open50VIPBag"),
    				new Resource<Sprite>("Win5GamesCourt3", "AchievementIcons/Win5GamesCourt3"),
    				new Resource<Sprite>("MakeWinningLobs5", "AchievementIcons/MakeWinningLobs5"),
    				new Resource<Sprite>("ReachLevel100", "AchievementIcons/ReachLevel100"),
    				new Resource<Sprite>("Make100Ace", "AchievementIcons/Make100Ace"),
    				new Resource<Sprite>("CollectCash5", "AchievementIcons/CollectCash5"),
    				new Resource<Sprite>("Win10GamesCourt1", "AchievementIcons/Win10GamesCourt1"),
    				new Resource<Sprite>("WinGame50", "AchievementIcons/WinGame50"),
    				new Resource<Sprite>("WinGame10", "AchievementIcons/WinGame10"),
    				new Resource<Sprite>("Win50GamesCourt4", "AchievementIcons/Win50GamesCourt4"),
    				new Resource<Sprite>("ReachLevel20", "AchievementIcons/ReachLevel20"),
    				new Resource<Sprite>("Open10StandardBag", "AchievementIcons/Open10StandardBag"),
    				new Resource<Sprite>("CompleteTutorialThree", "AchievementIcons/CompleteTutorialThree"),
    				new Resource<Sprite>("Win10GamesCourt3", "AchievementIcons/Win10GamesCourt3"),
    				new Resource<Sprite>("Open10VIPBag", "AchievementIcons/Open10VIPBag"),
    				new Resource<Sprite>("ReachLevel55", "AchievementIcons/ReachLevel55"),
    				new Resource<Sprite>("Win10GamesCourt4", "AchievementIcons/Win10GamesCourt4"),
    				new Resource<Sprite>("Win5GamesCourt5", "AchievementIcons/Win5GamesCourt5"),
    				new Resource<Sprite>("CollectCash500", "AchievementIcons/CollectCash500"),
    				new Resource<Sprite>("Win50GamesCourt2", "AchievementIcons/Win50GamesCourt2"),
    				new Resource<Sprite>("CollectCash50", "AchievementIcons/CollectCash50"),
    				new Resource<Sprite>("ReachLevel70", "AchievementIcons/ReachLevel70"),
    				new Resource<Sprite>("Win50GamesCourt3", "AchievementIcons/Win50GamesCourt3"),
    				new Resource<Sprite>("PlayGames25", "AchievementIcons/PlayGames25"),
    				new Resource<Sprite>("WinGame100", "AchievementIcons/WinGame100"),
    				new Resource<Sprite>("ReachLevel25", "AchievementIcons/ReachLevel25"),
    				new Resource<Sprite>("Win50GamesCourt5", "AchievementIcons/Win50GamesCourt5"),
    				new Resource<Sprite>("Open5PremiumBag", "AchievementIcons/Open5PremiumBag"),
    				new Resource<Sprite>("CollectRackets2", "AchievementIcons/CollectRackets2"),
    				new Resource<Sprite>("PlayGames15", "AchievementIcons/PlayGames15"),
    				new Resource<Sprite>("MakeAce", "AchievementIcons/MakeAce"),
    				new Resource<Sprite>("MakeWinningShorts5", "AchievementIcons/MakeWinningShorts5"),
    				new Resource<Sprite>("Make10Ace", "AchievementIcons/Make10Ace"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win10GamesCourt5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win10GamesCourt5 {
    					// Position 0 is Win10GamesCourt5.
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open5VIPBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open5VIPBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open10PremiumBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open10PremiumBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/PlayGames5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> PlayGames5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/BuyPremiumBagDiscount.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> BuyPremiumBagDiscount {
    					get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open50PremiumBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open50PremiumBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/BuyVIPBagDiscount.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> BuyVIPBagDiscount {
    					get { return (Resource<Sprite>)__ts_internal_resources[6]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Make50Ace.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Make50Ace {
    					get { return (Resource<Sprite>)__ts_internal_resources[7]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win50GamesCourt1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win50GamesCourt1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[8]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel85.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel85 {
    					get { return (Resource<Sprite>)__ts_internal_resources[9]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win5GamesCourt4.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win5GamesCourt4 {
    					get { return (Resource<Sprite>)__ts_internal_resources[10]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CompleteTutorialOne.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CompleteTutorialOne {
    					get { return (Resource<Sprite>)__ts_internal_resources[11]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[12]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel45.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel45 {
    					get { return (Resource<Sprite>)__ts_internal_resources[13]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win5GamesCourt1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win5GamesCourt1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[14]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/WinGame.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WinGame {
    					get { return (Resource<Sprite>)__ts_internal_resources[15]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel35.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel35 {
    					get { return (Resource<Sprite>)__ts_internal_resources[16]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win10GamesCourt2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win10GamesCourt2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[17]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/PlayGames100.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> PlayGames100 {
    					get { return (Resource<Sprite>)__ts_internal_resources[18]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win5GamesCourt2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win5GamesCourt2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[19]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CollectRackets10.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CollectRackets10 {
    					get { return (Resource<Sprite>)__ts_internal_resources[20]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel10.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel10 {
    					get { return (Resource<Sprite>)__ts_internal_resources[21]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CompleteTutorialTwo.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CompleteTutorialTwo {
    					get { return (Resource<Sprite>)__ts_internal_resources[22]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open50StandardBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open50StandardBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[23]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/BuyStandardBagDiscount.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> BuyStandardBagDiscount {
    					get { return (Resource<Sprite>)__ts_internal_resources[24]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open5StandardBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open5StandardBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[25]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open50VIPBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open50VIPBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[26]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win5GamesCourt3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win5GamesCourt3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[27]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/MakeWinningLobs5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> MakeWinningLobs5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[28]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel100.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel100 {
    					get { return (Resource<Sprite>)__ts_internal_resources[29]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Make100Ace.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Make100Ace {
    					get { return (Resource<Sprite>)__ts_internal_resources[30]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CollectCash5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CollectCash5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[31]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win10GamesCourt1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win10GamesCourt1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[32]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/WinGame50.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WinGame50 {
    					get { return (Resource<Sprite>)__ts_internal_resources[33]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/WinGame10.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WinGame10 {
    					get { return (Resource<Sprite>)__ts_internal_resources[34]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win50GamesCourt4.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win50GamesCourt4 {
    					get { return (Resource<Sprite>)__ts_internal_resources[35]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel20.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel20 {
    					get { return (Resource<Sprite>)__ts_internal_resources[36]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open10StandardBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open10StandardBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[37]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CompleteTutorialThree.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CompleteTutorialThree {
    					get { return (Resource<Sprite>)__ts_internal_resources[38]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win10GamesCourt3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win10GamesCourt3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[39]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open10VIPBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open10VIPBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[40]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel55.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel55 {
    					get { return (Resource<Sprite>)__ts_internal_resources[41]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win10GamesCourt4.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win10GamesCourt4 {
    					get { return (Resource<Sprite>)__ts_internal_resources[42]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win5GamesCourt5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win5GamesCourt5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[43]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CollectCash500.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CollectCash500 {
    					get { return (Resource<Sprite>)__ts_internal_resources[44]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win50GamesCourt2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win50GamesCourt2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[45]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CollectCash50.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CollectCash50 {
    					get { return (Resource<Sprite>)__ts_internal_resources[46]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel70.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel70 {
    					get { return (Resource<Sprite>)__ts_internal_resources[47]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win50GamesCourt3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win50GamesCourt3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[48]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/PlayGames25.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> PlayGames25 {
    					get { return (Resource<Sprite>)__ts_internal_resources[49]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/WinGame100.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WinGame100 {
    					get { return (Resource<Sprite>)__ts_internal_resources[50]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/ReachLevel25.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ReachLevel25 {
    					get { return (Resource<Sprite>)__ts_internal_resources[51]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Win50GamesCourt5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Win50GamesCourt5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[52]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Open5PremiumBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Open5PremiumBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[53]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/CollectRackets2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CollectRackets2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[54]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/PlayGames15.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> PlayGames15 {
    					get { return (Resource<Sprite>)__ts_internal_resources[55]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/MakeAce.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> MakeAce {
    					get { return (Resource<Sprite>)__ts_internal_resources[56]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/MakeWinningShorts5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> MakeWinningShorts5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[57]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'AchievementIcons/Make10Ace.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Make10Ace {
    					// The last index is 58, for 59 entries.
    					get { return (Resource<Sprite>)__ts_internal_resources[58]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources LanguageFlags
    		/// <summary>
    		/// This class was auto-generated from the folder at "LanguageFlags" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class LanguageFlags {
    			
    			private LanguageFlags() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// 11 language sprites. Some names overlap with CountryFlags, so pick the right
    			/// class when choosing a flag.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("flag_rus", "LanguageFlags/flag_rus"),
    				new Resource<Sprite>("flag_chin", "LanguageFlags/flag_chin"),
    				new Resource<Sprite>("flag_de", "LanguageFlags/flag_de"),
    				new Resource<Sprite>("flag_pt", "LanguageFlags/flag_pt"),
    				new Resource<Sprite>("flag_en", "LanguageFlags/flag_en"),
    				new Resource<Sprite>("flag_es", "LanguageFlags/flag_es"),
    				new Resource<Sprite>("flag_it", "LanguageFlags/flag_it"),
    				new Resource<Sprite>("flag_kor", "LanguageFlags/flag_kor"),
    				new Resource<Sprite>("flag_pl", "LanguageFlags/flag_pl"),
    				new Resource<Sprite>("flag_uk", "LanguageFlags/flag_uk"),
    				new Resource<Sprite>("flag_fr", "LanguageFlags/flag_fr"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_rus.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_rus {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_chin.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_chin {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_de.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_de {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_pt.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pt {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_en.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_en {
    					get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_es.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_es {
    					get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_it.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_it {
    					get { return (Resource<Sprite>)__ts_internal_resources[6]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_kor.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_kor {
    					get { return (Resource<Sprite>)__ts_internal_resources[7]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_pl.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_pl {
    					get { return (Resource<Sprite>)__ts_internal_resources[8]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_uk.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_uk {
    					get { return (Resource<Sprite>)__ts_internal_resources[9]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LanguageFlags/flag_fr.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> flag_fr {
    					get { return (Resource<Sprite>)__ts_internal_resources[10]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources BagIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "BagIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class BagIcons {
    			
    			private BagIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Seven sprites. The names VIPBag, StandardBag and PremiumBag also appear in
    			/// BagPrefabs, but as prefabs.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("VIPBag", "BagIcons/VIPBag"),
    				new Resource<Sprite>("StandardBag", "BagIcons/StandardBag"),
    				new Resource<Sprite>("PremiumBag", "BagIcons/PremiumBag"),
    				new Resource<Sprite>("PremiumBagSmall", "BagIcons/PremiumBagSmall"),
    				new Resource<Sprite>("ClanBagSmall", "BagIcons/ClanBagSmall"),
    				new Resource<Sprite>("StandardBagSmall", "BagIcons/StandardBagSmall"),
    				new Resource<Sprite>("VIPBagSmall", "BagIcons/VIPBagSmall"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/VIPBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> VIPBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/StandardBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> StandardBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/PremiumBag.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> PremiumBag {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/PremiumBagSmall.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> PremiumBagSmall {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/ClanBagSmall.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> ClanBagSmall {
    					get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/StandardBagSmall.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> StandardBagSmall {
    					get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagIcons/VIPBagSmall.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> VIPBagSmall {
    					get { return (Resource<Sprite>)__ts_internal_resources[6]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources BagPrefabs
    		/// <summary>
    		/// This class was auto-generated from the folder at "BagPrefabs" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class BagPrefabs {
    			
    			private BagPrefabs() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Prefab entries. Their names overlap with BagIcons, but they load a different
    			/// asset type.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new PrefabResource("VIPBag", "BagPrefabs/VIPBag"),
    				new PrefabResource("PremiumBag", "BagPrefabs/PremiumBag"),
    				new PrefabResource("ClanBag", "BagPrefabs/ClanBag"),
    				new PrefabResource("StandardBag", "BagPrefabs/StandardBag"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'BagPrefabs/VIPBag.prefab'. Type: <see cref="PrefabResource"></see>" />
    				/// </summary>
    				public static PrefabResource VIPBag {
    					// Casts to PrefabResource, so this position must hold a PrefabResource
    					// entry.
    					get { return (PrefabResource)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagPrefabs/PremiumBag.prefab'. Type: <see cref="PrefabResource"></see>" />
    				/// </summary>
    				public static PrefabResource PremiumBag {
    					get { return (PrefabResource)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagPrefabs/ClanBag.prefab'. Type: <see cref="PrefabResource"></see>" />
    				/// </summary>
    				public static PrefabResource ClanBag {
    					get { return (PrefabResource)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'BagPrefabs/StandardBag.prefab'. Type: <see cref="PrefabResource"></see>" />
    				/// </summary>
    				public static PrefabResource StandardBag {
    					get { return (PrefabResource)__ts_internal_resources[3]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources Configs
    		/// <summary>
    		/// This class was auto-generated from the folder at "Configs" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class Configs {
    			
    			private Configs() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// TextAsset entries. The property comments show the source files as a mix of .txt
    			/// and .csv files, but all of them load as TextAsset.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<TextAsset>("StadiumsSinceUsOpen", "Configs/StadiumsSinceUsOpen"),
    				new Resource<TextAsset>("Levels", "Configs/Levels"),
    				new Resource<TextAsset>("RewardedVideos", "Configs/RewardedVideos"),
    				new Resource<TextAsset>("FacebookRewards", "Configs/FacebookRewards"),
    				new Resource<TextAsset>("Tournaments", "Configs/Tournaments"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'Configs/StadiumsSinceUsOpen.txt'. Type: <see cref="TextAsset"></see>" />
    				/// </summary>
    				public static Resource<TextAsset> StadiumsSinceUsOpen {
    					get { return (Resource<TextAsset>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'Configs/Levels.csv'. Type: <see cref="TextAsset"></see>" />
    				/// </summary>
    				public static Resource<TextAsset> Levels {
    					// Levels is a TextAsset table, separate from the LevelInfo assets in
    					// SagaMapLevels.
    					get { return (Resource<TextAsset>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'Configs/RewardedVideos.csv'. Type: <see cref="TextAsset"></see>" />
    				/// </summary>
    				public static Resource<TextAsset> RewardedVideos {
    					get { return (Resource<TextAsset>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'Configs/FacebookRewards.txt'. Type: <see cref="TextAsset"></see>" />
    				/// </summary>
    				public static Resource<TextAsset> FacebookRewards {
    					get { return (Resource<TextAsset>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'Configs/Tournaments.csv'. Type: <see cref="TextAsset"></see>" />
    				/// </summary>
    				public static Resource<TextAsset> Tournaments {
    					get { return (Resource<TextAsset>)__ts_internal_resources[4]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources ShopIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "ShopIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class ShopIcons {
    			
    			private ShopIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Cash and Gold icons are interleaved and out of numeric order. Use the named
    			/// property, not an index.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("CashIAP2", "ShopIcons/CashIAP2"),
    				new Resource<Sprite>("GoldIAP6", "ShopIcons/GoldIAP6"),
    				new Resource<Sprite>("GoldIAP3", "ShopIcons/GoldIAP3"),
    				new Resource<Sprite>("GoldIAP5", "ShopIcons/GoldIAP5"),
    				new Resource<Sprite>("CashIAP5", "ShopIcons/CashIAP5"),
    				new Resource<Sprite>("CashIAP3", "ShopIcons/CashIAP3"),
    				new Resource<Sprite>("CashIAP4", "ShopIcons/CashIAP4"),
    				new Resource<Sprite>("CashIAP1", "ShopIcons/CashIAP1"),
    				new Resource<Sprite>("GoldIAP4", "ShopIcons/GoldIAP4"),
    				new Resource<Sprite>("GoldIAP2", "ShopIcons/GoldIAP2"),
    				new Resource<Sprite>("GoldIAP1", "ShopIcons/GoldIAP1"),
    				new Resource<Sprite>("CashIAP6", "ShopIcons/CashIAP6"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/CashIAP2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CashIAP2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/GoldIAP6.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> GoldIAP6 {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/GoldIAP3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> GoldIAP3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/GoldIAP5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> GoldIAP5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/CashIAP5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CashIAP5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/CashIAP3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CashIAP3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/CashIAP4.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CashIAP4 {
    					get { return (Resource<Sprite>)__ts_internal_resources[6]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/CashIAP1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CashIAP1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[7]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/GoldIAP4.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> GoldIAP4 {
    					get { return (Resource<Sprite>)__ts_internal_resources[8]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/GoldIAP2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> GoldIAP2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[9]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/GoldIAP1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> GoldIAP1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[10]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'ShopIcons/CashIAP6.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> CashIAP6 {
    					get { return (Resource<Sprite>)__ts_internal_resources[11]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources RewardedVideoIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "RewardedVideoIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class RewardedVideoIcons {
    			
    			private RewardedVideoIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Four sprites. Position 0 is RewardedSC and position 3 is RewardedHC.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("RewardedSC", "RewardedVideoIcons/RewardedSC"),
    				new Resource<Sprite>("SelrolorPageIcon", "RewardedVideoIcons/SelrolorPageIcon"),
    				new Resource<Sprite>("WelnoNexPageIcon", "RewardedVideoIcons/WelnoNexPageIcon"),
    				new Resource<Sprite>("RewardedHC", "RewardedVideoIcons/RewardedHC"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'RewardedVideoIcons/RewardedSC.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> RewardedSC {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'RewardedVideoIcons/SelrolorPageIcon.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> SelrolorPageIcon {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'RewardedVideoIcons/WelnoNexPageIcon.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WelnoNexPageIcon {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'RewardedVideoIcons/RewardedHC.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> RewardedHC {
    					get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources CurrencyIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "CurrencyIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class CurrencyIcons {
    			
    			private CurrencyIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Two entries: SoftCurrency at 0 and HardCurrency at 1.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("SoftCurrency", "CurrencyIcons/SoftCurrency"),
    				new Resource<Sprite>("HardCurrency", "CurrencyIcons/HardCurrency"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'CurrencyIcons/SoftCurrency.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> SoftCurrency {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'CurrencyIcons/HardCurrency.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> HardCurrency {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources RacketRewardsIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "RacketRewardsIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class RacketRewardsIcons {
    			
    			private RacketRewardsIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Two entries: Racket5 at 0 and Racket30 at 1.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("Racket5", "RacketRewardsIcons/Racket5"),
    				new Resource<Sprite>("Racket30", "RacketRewardsIcons/Racket30"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'RacketRewardsIcons/Racket5.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Racket5 {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'RacketRewardsIcons/Racket30.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Racket30 {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources TournamentCups
    		/// <summary>
    		/// This class was auto-generated from the folder at "TournamentCups" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class TournamentCups {
    			
    			private TournamentCups() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Two entries: WimbledonCup at 0 and WelnoNexCup at 1.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("WimbledonCup", "TournamentCups/WimbledonCup"),
    				new Resource<Sprite>("WelnoNexCup", "TournamentCups/WelnoNexCup"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'TournamentCups/WimbledonCup.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WimbledonCup {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'TournamentCups/WelnoNexCup.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> WelnoNexCup {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources StarterPackIcons
    		/// <summary>
    		/// This class was auto-generated from the folder at "StarterPackIcons" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class StarterPackIcons {
    			
    			private StarterPackIcons() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// Pack 3 is at position 1 and pack 2 is at position 2, so the number in a name
    			/// does not give its index.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("promotion_pack_1", "StarterPackIcons/promotion_pack_1"),
    				new Resource<Sprite>("promotion_pack_3", "StarterPackIcons/promotion_pack_3"),
    				new Resource<Sprite>("promotion_pack_2", "StarterPackIcons/promotion_pack_2"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'StarterPackIcons/promotion_pack_1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> promotion_pack_1 {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StarterPackIcons/promotion_pack_3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> promotion_pack_3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'StarterPackIcons/promotion_pack_2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> promotion_pack_2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		#region Resources LeaderboardMedals
    		/// <summary>
    		/// This class was auto-generated from the folder at "LeaderboardMedals" sub-directory, relative to the Resources folder.<br />
    		/// It contains a  class is snapshot of the resources at the time the class was generated. New files that are added, or existing files that are moved or deleted will invalidate this file.<br />
    		/// This class was generated with: methods: "AllDirectMethods" and naming convention: "ClassNameIsFolder" at 2018-05-11 11:56:05Z
    		/// </summary>
    		public sealed class LeaderboardMedals {
    			
    			private LeaderboardMedals() { }
    			
    			
    			#region Protected Properties
    			/// <summary>
    			/// The order runs from rank 3 down to rank 1. A rank number cannot be used as an
    			/// index: Medal_Rank_1 is at position 2.
    			/// </summary>
    			static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
    				new Resource<Sprite>("Medal_Rank_3", "LeaderboardMedals/Medal_Rank_3"),
    				new Resource<Sprite>("Medal_Rank_2", "LeaderboardMedals/Medal_Rank_2"),
    				new Resource<Sprite>("Medal_Rank_1", "LeaderboardMedals/Medal_Rank_1"),
    				 });
    			
    			#endregion
    			#region Public Properties
    				/// <summary>
    				/// Direct reference to the resource at 'LeaderboardMedals/Medal_Rank_3.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Medal_Rank_3 {
    					get { return (Resource<Sprite>)__ts_internal_resources[0]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LeaderboardMedals/Medal_Rank_2.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Medal_Rank_2 {
    					get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    				}
    				/// <summary>
    				/// Direct reference to the resource at 'LeaderboardMedals/Medal_Rank_1.png'. Type: <see cref="Sprite"></see>" />
    				/// </summary>
    				public static Resource<Sprite> Medal_Rank_1 {
    					// Medal_Rank_1 is read from the last position, 2.
    					get { return (Resource<Sprite>)__ts_internal_resources[2]; }
    				}
    			#endregion
    			#region Protected Methods
    			static IList<IResource> __ts_internal_recursiveLookupCache;
    			#endregion
    			#region Public Methods
    			public static IList<IResource> GetContents() {
    	        	return __ts_internal_resources;
    	        }
    	    	
    	        /// <summary>
    	        /// No subfolders, so this yields the three medal entries as a separate List.
    	        /// </summary>
    	        public static IList<IResource> GetContentsRecursive() {
    	        	if (__ts_internal_recursiveLookupCache != null)
    	        		return __ts_internal_recursiveLookupCache;
    	        	
    	    		List<IResource> resources = new List<IResource>();
    	    		resources.AddRange(GetContents());
    	            __ts_internal_recursiveLookupCache = resources;
    	            return __ts_internal_recursiveLookupCache;
    	        }
    	        
    	        public static List<Resource<TResource>> GetContents<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    	        }
    	        
    	        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : Object {
    	        	return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    	        }
    	        /// <summary>
    	        /// Unloads all resources.
    	        /// </summary>
    	        public static void UnloadAll() {
    	        	// Unloads only the three medal sprites.
    	        	TypeSafeUtil.UnloadAll(GetContents());
    	        }
    	        /// <summary>
    	        /// Unloads all resources and all resources of all nested resource folders recursively
    	        /// </summary>
    	        void UnloadAllRecursive() {
    	        	TypeSafeUtil.UnloadAll(GetContentsRecursive());
    	        }
    	        #endregion
    			}
    		#endregion
    		// RESOURCE FANTASY END -- RESOURCE CATEGORIES
    	#endregion
    }
}
