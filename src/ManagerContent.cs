/*
 * Holds a hardcoded catalogue of unlockable weapons, poses, skins, enemy characters and arenas,
 * and runs a soul-based unlock goal over it. Initialize rebuilds every list from
 * inspector-assigned prefabs and sprites, and reads each lockable entry's state from a PlayerPrefs
 * key of the form "Unlocked " + name. GetGoal picks a random locked entry and stores its id in
 * ManagerData.goalItemID, with its cost and display text in static fields. LoadSavedGoal restores
 * those fields for an id that was already saved. Once ManagerData.souls reaches the cost, Update
 * or the scene-loaded event calls Unlock, which saves the key, shows the unlock panel, resets
 * souls and picks the next goal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Awake publishes this component through the static instance. Each Initialize replaces the lists
/// with new List objects, so a reference to a list taken before a rebuild keeps the old contents.
/// </summary>
public class ManagerContent : MonoBehaviour {

    public static ManagerContent instance; //create instance so it can be accessed from other scripts

	/// <summary>
	/// Shared through static access and set by GetGoal or LoadSavedGoal. Update and Loaded compare
	/// it with ManagerData.souls; every lockable entry below costs at least 10.
	/// </summary>
	public static int goalSoulsRequired; //goal vars
	/// <summary>
	/// Holds the goal's name in the current language: localizedName when the language is "Russian",
	/// otherwise the English name.
	/// </summary>
	public static string goalNameToShow;
	/// <summary>
	/// Holds the category label shown with the goal name, in the same language as goalNameToShow.
	/// </summary>
	public static string goalGroupToShow;

    [Serializable]
    public class SpriteArray { //class of skin sprites
        public Sprite[] skin;
    }

    /// <summary>
    /// InitializeSkins reads entries 0 to 2 and, within each, indices 0 to 18, so each skin set
    /// needs at least 19 sprites.
    /// </summary>
    public SpriteArray[] skinsSprites; //do not remove

    //items prefabs
    public GameObject characterPrefab;
    /// <summary>
    /// InitializeItems reads indices 0 to 7 of both lists. Index k feeds the item at list position
    /// k+1, because position 0 ("Nothing") has no prefab or sprite.
    /// </summary>
    public List<GameObject> itemsPrefabs = new List<GameObject>();
    public List<Sprite> itemsSprites = new List<Sprite>();

    //goal vars
    public bool willUnlockItem;
	public bool willUnlockPose;
	public bool willUnlockSkin;
	public bool willUnlockCharacter;
	public bool willUnlockArena;

    //managed content vars
    public List<ItemStruct> items = new List<ItemStruct>();
	public List<PoseStruct> poses = new List<PoseStruct>();
	public List<SkinStruct> skins = new List<SkinStruct>();
	public List<CharacterStruct> characters = new List<CharacterStruct>();
    /// <summary>
    /// InitializeDestructibles reads only index 0, so at least one prefab must be assigned.
    /// </summary>
    public List<GameObject> destructiblesPrefabs = new List<GameObject>();
    public List<DestructibleStruct> destructibles = new List<DestructibleStruct>();
    public List<ArenaStruct> arenas = new List<ArenaStruct>();

    //methods
    private void Awake() {

		// This is set before Initialize so the lists exist during Awake, ahead of the Start-phase
		// code in the scene.
		instance = this; //instance is this component of the ContentManager gameobject
		Initialize();
	}

    private void Start() {
		// LoadSavedGoal runs Initialize again before it reads the saved goal id.
		LoadSavedGoal();
	}

    /// <summary>
    /// The call order matters. Characters copy entries from items and skins, and arenas copy
    /// destructibles[0], so those lists must be built first.
    /// </summary>
    public void Initialize() { //initializes all managed content
		InitializeItems();
		InitializePoses();
		InitializeSkins();
		InitializeCharacters();
        InitializeDestructibles();
		InitializeArenas();
	}

	public void GetNewGoal() {
		// Souls are spent on each goal. Resetting them here and refreshing the label keeps
		// progress toward the new goal starting from 0.
		ManagerData.souls = 0;
		ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString(); //resets souls to 0

		GetGoal();
	}

    private void OnEnable() {
        // The handler is removed again in OnDisable, so a disabled or destroyed manager is not
        // called on later scene loads.
        ManagerScene.OnLoaded += Loaded;
    }

    private void OnDisable() {
        ManagerScene.OnLoaded -= Loaded;
    }

    private void Loaded() {
        // In demo mode, no goal is checked or unlocked.
        if (ManagerGameplay.instance.isDemo) return;
        
        // Unlike Update, this path does not wait for isReadyForNextArena, so reaching the cost
        // unlocks on the next scene load.
        if(ManagerData.goalItemID != -1 && ManagerData.souls >= goalSoulsRequired) Unlock();
    }

	public void LoadSavedGoal() {
		Initialize();

		// A goal id of -1 is what GetGoal stores once no locked entry remains, and it is also what
		// triggers a fresh pick here.
		if (ManagerData.goalItemID == -1) { //if there is no saved goal, get new goal
			GetGoal();
			return;
		}

		// Ids are distinct across all five lists (items 0 to 7 and 23, poses 8 to 10, skins 11 to
		// 13, characters 14 to 20, arenas 21 to 22). At most one loop therefore matches a saved
		// id, and only while that entry is still locked.
		for (int i = 0; i < items.Count; i++) { //look for the goal among locked items
			if (!items[i].isUnlocked) {
				if (items[i].id == ManagerData.goalItemID) {
					willUnlockItem = true;
					goalSoulsRequired = items[i].souls;
					// localizedName was already chosen by language in Initialize. This line uses
					// it only for "Russian" and the English name otherwise.
					goalNameToShow = ManagerSettings.language == "Russian" ? items[i].localizedName : items[i].name;
					goalGroupToShow = ManagerSettings.language == "Russian" ? "Оружие" : "Weapon";
				}
			}
		}

		for (int i = 0; i < poses.Count; i++) { //look for the goal among locked poses
			if (!poses[i].isUnlocked) {
				if (poses[i].id == ManagerData.goalItemID) {
					willUnlockPose = true;
					goalSoulsRequired = poses[i].souls;
					goalNameToShow = ManagerSettings.language == "Russian" ? poses[i].localizedName : poses[i].name;
					goalGroupToShow = ManagerSettings.language == "Russian" ? "Поза" : "Pose";
				}
			}
		}

		for (int i = 0; i < skins.Count; i++) { //look for the goal among locked skins
			if (!skins[i].isUnlocked) {
				if (skins[i].id == ManagerData.goalItemID) {
					willUnlockSkin = true;
					goalSoulsRequired = skins[i].souls;
					goalNameToShow = ManagerSettings.language == "Russian" ? skins[i].localizedName : skins[i].name;
					goalGroupToShow = ManagerSettings.language == "Russian" ? "Одежда" : "Clothes";
				}
			}
		}

		for (int i = 0; i < characters.Count; i++) { //look for the goal among locked characters
			if (!characters[i].isUnlocked) {
				if (characters[i].id == ManagerData.goalItemID) {
					willUnlockCharacter = true;
					goalSoulsRequired = characters[i].souls;
					goalNameToShow = ManagerSettings.language == "Russian" ? characters[i].localizedName : characters[i].name;
					goalGroupToShow = ManagerSettings.language == "Russian" ? "Враг" : "Enemy";
				}
			}
		}

        for (int i = 0; i < arenas.Count; i++) { //look for the goal among locked arenas
            if (!arenas[i].isUnlocked) {
                if (arenas[i].id == ManagerData.goalItemID) {
                    willUnlockArena = true;
                    goalSoulsRequired = arenas[i].souls;
                    goalNameToShow = ManagerSettings.language == "Russian" ? arenas[i].localizedName : arenas[i].name;
                    goalGroupToShow = ManagerSettings.language == "Russian" ? "Арена" : "Arena";
                }
            }
        }
    }

	private void GetGoal() {
		// Rereading PlayerPrefs marks an entry that Unlock has just saved as unlocked, so it
		// cannot be picked again as the next goal.
		Initialize(); //make sure all items are the freshest

		// Only the category whose entry is chosen below sets its flag back to true.
		willUnlockItem = willUnlockPose = willUnlockSkin = willUnlockCharacter = willUnlockArena = false; //resets unlock variables

		// Each category index k is given a random rank orderOfShuffling[k] from 0 to 4. For
		// example, with {3, 0, 4, 1, 2} the loop below tries pose, then character, arena, item and
		// skin.
		List<int> orderOfShuffling = new List<int>() { 0, 1, 2, 3, 4 }; //0 - item, 1 - pose, 2 - skin, 3 - character, 4 - arena
		orderOfShuffling = ShuffleList(orderOfShuffling); //randomize shuffing order

		// At step i, the one category whose rank equals i is searched. If it has no locked entry,
		// the loop moves on to the category ranked next.
		for (int i = 0; i < orderOfShuffling.Count; i++) {
			
			if (orderOfShuffling[0] == i) { //if item wins shuffling, look for a locked item

				// Searching a shuffled copy for the first locked entry picks uniformly among this
				// category's locked entries.
				List<ItemStruct> shuffledItems = ShuffleList(items); //shuffle items

				for (int j = 0; j < shuffledItems.Count; j++) {

					if (!shuffledItems[j].isUnlocked) {

						willUnlockItem = true; //should be set on true to guarantee that the item will be unlocked
						goalSoulsRequired = shuffledItems[j].souls; //set required souls
						ManagerData.goalItemID = shuffledItems[j].id; //set goal item id
						goalNameToShow = ManagerSettings.language == "Russian" ? shuffledItems[j].localizedName : shuffledItems[j].name;
						goalGroupToShow = ManagerSettings.language == "Russian" ? "Оружие" : "Weapon";

						// Returning here ends the whole search, so exactly one flag and one goal
						// id are set.
						return;
					}

				}
			}

			// This is the same search as the item branch, applied to poses.
			if (orderOfShuffling[1] == i) { //if pose wins shuffling, look for a locked pose

				List<PoseStruct> shuffledPoses = ShuffleList(poses);

				for (int j = 0; j < shuffledPoses.Count; j++) {

					if (!shuffledPoses[j].isUnlocked) {

						willUnlockPose = true;
						goalSoulsRequired = shuffledPoses[j].souls;
						ManagerData.goalItemID = shuffledPoses[j].id;
						goalNameToShow = ManagerSettings.language == "Russian" ? shuffledPoses[j].localizedName : shuffledPoses[j].name;
						goalGroupToShow = ManagerSettings.language == "Russian" ? "Поза" : "Pose";

						return;
					}
				}
			}

			// This is the same search as the item branch, applied to skins.
			if (orderOfShuffling[2] == i) { //if skin wins shuffling, look for a locked skin

				List<SkinStruct> shuffledSkins = ShuffleList(skins);

				for (int j = 0; j < shuffledSkins.Count; j++) {

					if (!shuffledSkins[j].isUnlocked) {

						willUnlockSkin = true;
						goalSoulsRequired = shuffledSkins[j].souls;
						ManagerData.goalItemID = shuffledSkins[j].id;
						goalNameToShow = ManagerSettings.language == "Russian" ? shuffledSkins[j].localizedName : shuffledSkins[j].name;
						goalGroupToShow = ManagerSettings.language == "Russian" ? "Одежда" : "Clothes";

						return;
					}
				}
			}

			// This is the same search as the item branch, applied to characters.
			if (orderOfShuffling[3] == i) { //if character wins shuffling, look for a locked character

				List<CharacterStruct> shuffledCharacters = ShuffleList(characters);

				for (int j = 0; j < shuffledCharacters.Count; j++) {

					if (!shuffledCharacters[j].isUnlocked) {

						willUnlockCharacter = true;
						goalSoulsRequired = shuffledCharacters[j].souls;
						ManagerData.goalItemID = shuffledCharacters[j].id;
						goalNameToShow = ManagerSettings.language == "Russian" ? shuffledCharacters[j].localizedName : shuffledCharacters[j].name;
						goalGroupToShow = ManagerSettings.language == "Russian" ? "Враг" : "Enemy";

						return;
					}
				}
			}

            // This is the same search as the item branch, applied to arenas.
            if (orderOfShuffling[4] == i) { //if arena wins shuffling, look for a locked arena

                List<ArenaStruct> shuffledArenas = ShuffleList(arenas);

                for (int j = 0; j < shuffledArenas.Count; j++) {

                    if (!shuffledArenas[j].isUnlocked) {

                        willUnlockArena = true;
                        goalSoulsRequired = shuffledArenas[j].souls;
                        ManagerData.goalItemID = shuffledArenas[j].id;
                        goalNameToShow = ManagerSettings.language == "Russian" ? shuffledArenas[j].localizedName : shuffledArenas[j].name;
                        goalGroupToShow = ManagerSettings.language == "Russian" ? "Арена" : "Arena";

                        return;
                    }
                }
            }
        }

        // The code reaches this point only after all five categories have been searched without
        // finding a locked entry.
        ManagerData.goalItemID = -1; //if no goal found, set offset goal id to -1; this will indicate that everything has been unlocked and no more goals are needed

        // The tooltip flag is raised only while the "Unlocked Everything" key is absent from
        // PlayerPrefs.
        if (!PlayerPrefs.HasKey("Unlocked Everything")) UITutorial.hasUnlockedEverything = true; //setup a tooltip for when the player opens the menu
    }

	private void Update() {
        if (ManagerGameplay.instance.isDemo) return;

        // This check runs every frame. After Unlock, GetNewGoal sets souls to 0, which is below
        // any lockable cost, so the goal does not fire twice.
        if (ManagerData.goalItemID != -1 && ManagerData.souls >= goalSoulsRequired && ManagerGameplay.instance.isReadyForNextArena) { //if current souls is bigger than or equal to required souls and the game is not over, Unlock()
			Unlock();
		}
	}

	/// <summary>
	/// Each Unlock* method relies on the matching flag and on ManagerData.goalItemID naming a
	/// still-locked entry in that list. Only the item, pose and skin branches raise the tutorial
	/// flag.
	/// </summary>
	public void Unlock() {
		if(willUnlockItem) {
            if(!PlayerPrefs.HasKey("Unlocked Something")) UITutorial.hasUnlockedSomething = true; 

			UnlockItem(ManagerData.goalItemID);
		}
		if(willUnlockPose) {

            if(!PlayerPrefs.HasKey("Unlocked Something")) UITutorial.hasUnlockedSomething = true;

			UnlockPose(ManagerData.goalItemID);
		}
		if(willUnlockSkin) {
            if(!PlayerPrefs.HasKey("Unlocked Something")) UITutorial.hasUnlockedSomething = true;

			UnlockSkin(ManagerData.goalItemID);
		}
		if(willUnlockCharacter) UnlockCharacter(ManagerData.goalItemID);
		if(willUnlockArena) UnlockArena(ManagerData.goalItemID);

		// GetNewGoal resets souls and calls GetGoal, which rebuilds the lists with the key just
		// saved and clears the flags.
		GetNewGoal(); //get new goal
	}

    /// <summary>
    /// The Where filter must find a locked entry with this id. Otherwise ToList() is empty and
    /// indexing [0] throws ArgumentOutOfRangeException.
    /// </summary>
    private void UnlockItem(int id) {
        string itemNameToShowOnUnlock = items.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].name;
        // The key is built from the English name, so it must equal the literal key that
        // InitializeItems reads for that item.
        PlayerPrefs.SetInt("Unlocked " + itemNameToShowOnUnlock, 1);
        string itemLocalizedNameToShowOnUnlock = items.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].localizedName;
        // Both branches show localizedName, which Initialize has already set in the current
        // language. Only the panel heading changes between them.
        if(ManagerSettings.language == "Russian") ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("ВЫ ОТКРЫЛИ НОВОЕ ОРУЖИЕ", itemLocalizedNameToShowOnUnlock);
        else ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("YOU'VE UNLOCKED NEW WEAPON", itemLocalizedNameToShowOnUnlock);
        ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString(); //update UI
    }

    /// <summary>
    /// This follows the same steps as UnlockItem for poses: the id must match a locked pose, and
    /// the key must match InitializePoses.
    /// </summary>
    private void UnlockPose(int id) {
        string poseNameToShowOnUnlock = poses.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].name;
        PlayerPrefs.SetInt("Unlocked " + poseNameToShowOnUnlock, 1);
        string poseLocalizedNameToShowOnUnlock = poses.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].localizedName;
        if(ManagerSettings.language == "Russian") ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("ВЫ ОТКРЫЛИ НОВУЮ ПОЗУ", poseLocalizedNameToShowOnUnlock);
        else ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("YOU'VE UNLOCKED NEW POSE", poseLocalizedNameToShowOnUnlock);
        ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString(); //update UI
    }

    /// <summary>
    /// This follows the same steps as UnlockItem for skins: the id must match a locked skin, and
    /// the key must match InitializeSkins.
    /// </summary>
    private void UnlockSkin(int id) {
        string skinNameToShowOnUnlock = skins.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].name;
        PlayerPrefs.SetInt("Unlocked " + skinNameToShowOnUnlock, 1);
        string skinLocalizedNameToShowOnUnlock = skins.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].localizedName;
        if(ManagerSettings.language == "Russian") ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("ВЫ ОТКРЫЛИ НОВУЮ ОДЕЖДУ", skinLocalizedNameToShowOnUnlock);
        else ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("YOU'VE UNLOCKED NEW SKIN", skinLocalizedNameToShowOnUnlock);
        ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString(); //update UI
    }

    /// <summary>
    /// This follows the same steps as UnlockItem for characters: the id must match a locked
    /// character, and the key must match InitializeCharacters.
    /// </summary>
    private void UnlockCharacter(int id) {
        string characterNameToShowOnUnlock = characters.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].name;
        PlayerPrefs.SetInt("Unlocked " + characterNameToShowOnUnlock, 1);
        string characterLocalizedNameToShowOnUnlock = characters.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].localizedName;
        if(ManagerSettings.language == "Russian") ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("ВЫ ОТКРЫЛИ НОВОГО ПРОТИВНИКА", characterLocalizedNameToShowOnUnlock);
        else ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("YOU'VE UNLOCKED NEW ENEMY", characterLocalizedNameToShowOnUnlock);
        ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString(); //update UI
    }

    /// <summary>
    /// This follows the same steps as UnlockItem for arenas: the id must match a locked arena, and
    /// the key must match InitializeArenas.
    /// </summary>
    private void UnlockArena(int id) {
        string arenaNameToShowOnUnlock = arenas.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].name;
        PlayerPrefs.SetInt("Unlocked " + arenaNameToShowOnUnlock, 1);
        string arenaLocalizedNameToShowOnUnlock = arenas.Where(item => item.isUnlocked == false && item.id == id).ToList()[0].localizedName;
        if(ManagerSettings.language == "Russian") ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("ВЫ ОТКРЫЛИ НОВУЮ АРЕНУ", arenaLocalizedNameToShowOnUnlock);
        else ManagerUserInterface.instance.uiUnlocks.GetComponent<UIUnlocks>().ShowUnlock("YOU'VE UNLOCKED NEW ARENA", arenaLocalizedNameToShowOnUnlock);
        ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text = ManagerData.souls.ToString(); //update UI
    }

    /// <summary>
    /// This is a value type, so list indexers and ShuffleList hand out copies, and changing a copy
    /// leaves the list entry unchanged. Entries that are hardcoded as unlocked keep souls at 0.
    /// </summary>
    public struct ItemStruct { //class of items
		public int id;
		public bool isUnlocked;
		public int souls;
		public string name;
		public string localizedName;
		public bool isTwoHanded;
		public GameObject prefab;
		public Sprite sprite;
	}

	public struct PoseStruct { //class of poses
		public int id;
		public bool isUnlocked;
		public int souls;
		public string name;
		public string localizedName;
		/// <summary>
		/// The standing, sitting and arrogant entries set this to 1, 2 and 3.
		/// </summary>
		public int pose;
	}

	public struct SkinStruct { //class of skins
		public int id;
		public bool isUnlocked;
		public int souls;
		public string name;
		public string localizedName;
		/// <summary>
		/// This holds the whole sprite set. The named fields below pick single sprites from it, and
		/// InitializeSkins never assigns backItemMount or frontItemMount, so those stay null.
		/// </summary>
		public Sprite[] sprites;
		public Sprite hips;
		public Sprite spine;
		public Sprite chest;
		public Sprite neck;
		public Sprite backHead;
		public Sprite face;
		public Sprite frontHead;
		public Sprite backUpperArm;
		public Sprite backForearm;
		public Sprite backHand;
		public Sprite backItemMount;
		public Sprite frontUpperArm;
		public Sprite frontForearm;
		public Sprite frontHand;
		public Sprite frontItemMount;
		public Sprite backThigh;
		public Sprite backShin;
		public Sprite backFoot;
		public Sprite frontThigh;
		public Sprite frontShin;
		public Sprite frontFoot;
	}

	public struct CharacterStruct { //class of characters
		public int id;
		public bool isUnlocked;
		public int souls;
		public string name;
		public string localizedName;
		public int pose;
		/// <summary>
		/// This is a copy of the skins entry taken when the character was built.
		/// </summary>
		public SkinStruct skin;
		public GameObject backItem;
		public GameObject frontItem;
	}

    public struct DestructibleStruct {
        public GameObject prefab;
    }

    public struct ArenaStruct {
        public int id;
        public bool isUnlocked;
        public int souls;
        public int buildIndex;
        public string name;
        public string localizedName;
        public DestructibleStruct destructible;
    }

    /// <summary>
    /// All lockable entries read their key with PlayerPrefs.GetInt, which returns 0 for a missing
    /// key, so any entry never unlocked stays locked.
    /// </summary>
    private void InitializeItems() { //hardcode managed items
		items = new List<ItemStruct>();

		// Position 0 has no prefab, sprite or cost and is hardcoded as unlocked.
		ItemStruct nothing = new ItemStruct() {
			id = 0,
			isUnlocked = true,
			name = "Nothing",
			localizedName = ManagerSettings.language == "English" ? "Nothing" : "Ничего"
		};
		items.Add(nothing);

		ItemStruct pulalker = new ItemStruct() {
			id = 1,
			isUnlocked = true,
			name = "Pulalker",
			localizedName = ManagerSettings.language == "English" ? "Pulalker" : "Пулялкер",
			isTwoHanded = false,
			prefab = itemsPrefabs[0],
			sprite = itemsSprites[0]
		};
		items.Add(pulalker);

		// For example, GetInt("Unlocked Kunaidur") returns 0 until UnlockItem writes 1, which
		// gives isUnlocked false and then true.
		ItemStruct kunaidur = new ItemStruct() {
			id = 2,
			souls = 10,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Kunaidur") == 0 ? false : true,
			name = "Kunaidur",
			localizedName = ManagerSettings.language == "English" ? "Kunaidur" : "Кунайдер",
			prefab = itemsPrefabs[1],
			sprite = itemsSprites[1]
		};
		items.Add(kunaidur);

		ItemStruct boomboster = new ItemStruct() {
			id = 3,
			souls = 25,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Boomboster") == 0 ? false : true,
			name = "Boomboster",
			localizedName = ManagerSettings.language == "English" ? "Boomboster" : "Бумбастер",
			isTwoHanded = true,
			prefab = itemsPrefabs[2],
			sprite = itemsSprites[2]
		};
		items.Add(boomboster);

		ItemStruct rattatacker = new ItemStruct() {
			id = 4,
			souls = 35,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Rattatacker") == 0 ? false : true,
			name = "Rattatacker",
			localizedName = ManagerSettings.language == "English" ? "Rattatacker" : "Раттатакер",
			isTwoHanded = true,
			prefab = itemsPrefabs[3],
			sprite = itemsSprites[3]
		};
		items.Add(rattatacker);

        ItemStruct minipuffer = new ItemStruct() {
            id = 5,
            souls = 15,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Minipuffer") == 0 ? false : true,
            name = "Minipuffer",
            localizedName = ManagerSettings.language == "English" ? "Minipuffer" : "Минипафер",
            prefab = itemsPrefabs[4],
            sprite = itemsSprites[4]
        };
        items.Add(minipuffer);

        ItemStruct bottle = new ItemStruct() {
            id = 6,
            souls = 10,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Bottle") == 0 ? false : true,
            name = "Bottle",
            localizedName = ManagerSettings.language == "English" ? "Bottle" : "Бутылка",
            prefab = itemsPrefabs[5],
            sprite = itemsSprites[5]
        };
        items.Add(bottle);

        ItemStruct snowball = new ItemStruct() {
            id = 7,
            souls = 10,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Snowball") == 0 ? false : true,
            name = "Snowball",
            localizedName = ManagerSettings.language == "English" ? "Snowball" : "Снежок",
            prefab = itemsPrefabs[6],
            sprite = itemsSprites[6]
        };
        items.Add(snowball);

        // Axe has id 23 but sits at list position 8, so any code that indexes items by position
        // must not use the id.
        ItemStruct axe = new ItemStruct() {
            id = 23,
            souls = 15,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Axe") == 0 ? false : true,
            name = "Axe",
            localizedName = ManagerSettings.language == "English" ? "Axe" : "Топорик",
            prefab = itemsPrefabs[7],
            sprite = itemsSprites[7]
        };
        items.Add(axe);
    }

	private void InitializePoses() { //hardcode managed poses
		poses = new List<PoseStruct>();

		PoseStruct standing = new PoseStruct() {
			id = 8,
			isUnlocked = true,
			name = "Standing",
			localizedName = ManagerSettings.language == "English" ? "Standing" : "Стоячая",
			pose = 1
		};
		poses.Add(standing);

		PoseStruct sitting = new PoseStruct() {
			id = 9,
			souls = 10,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Sitting") == 0 ? false : true,
			name = "Sitting",
			localizedName = ManagerSettings.language == "English" ? "Sitting" : "Сидячая",
			pose = 2
		};
		poses.Add(sitting);

		PoseStruct arrogant = new PoseStruct() {
			id = 10,
			souls = 15,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Arrogant") == 0 ? false : true,
			name = "Arrogant",
			localizedName = ManagerSettings.language == "English" ? "Arrogant" : "Высокомерная",
			pose = 3
		};
		poses.Add(arrogant);
	}

	/// <summary>
	/// Every skin maps the same array indices to the same body-part fields, taken from
	/// skinsSprites[n] for skin n.
	/// </summary>
	private void InitializeSkins() { //hardcode managed skins
		skins = new List<SkinStruct>();

		SkinStruct nothing = new SkinStruct() {
			id = 11,
			isUnlocked = true,
			name = "Nothing",
			localizedName = ManagerSettings.language == "English" ? "Nothing" : "Ничего",
			sprites = skinsSprites[0].skin,
			hips = skinsSprites[0].skin[16],
			spine = skinsSprites[0].skin[18],
			chest = skinsSprites[0].skin[7],
			neck = skinsSprites[0].skin[17],
			backHead = skinsSprites[0].skin[3],
			face = skinsSprites[0].skin[15],
			frontHead = skinsSprites[0].skin[11],
			backUpperArm = skinsSprites[0].skin[6],
			backForearm = skinsSprites[0].skin[1],
			backHand = skinsSprites[0].skin[2],
			frontUpperArm = skinsSprites[0].skin[14],
			frontForearm = skinsSprites[0].skin[9],
			frontHand = skinsSprites[0].skin[10],
			backThigh = skinsSprites[0].skin[5],
			backShin = skinsSprites[0].skin[4],
			backFoot = skinsSprites[0].skin[0],
			frontThigh = skinsSprites[0].skin[13],
			frontShin = skinsSprites[0].skin[12],
			frontFoot = skinsSprites[0].skin[8]
		};
		skins.Add(nothing);

		// This skin leaves backHead and face unassigned, so both stay null.
		SkinStruct sirDonDigidonCostume = new SkinStruct() {
			id = 12,
			souls = 20,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Sir Don Digidon Costume") == 0 ? false : true,
			name = "Sir Don Digidon Costume",
			localizedName = ManagerSettings.language == "English" ? "Sir Don Digidon Costume" : "Костюм Сэра Дона Дигидона",
			sprites = skinsSprites[1].skin,
			hips = skinsSprites[1].skin[16],
			spine = skinsSprites[1].skin[18],
			chest = skinsSprites[1].skin[7],
			neck = skinsSprites[1].skin[17],
			frontHead = skinsSprites[1].skin[11],
			backUpperArm = skinsSprites[1].skin[6],
			backForearm = skinsSprites[1].skin[1],
			backHand = skinsSprites[1].skin[2],
			frontUpperArm = skinsSprites[1].skin[14],
			frontForearm = skinsSprites[1].skin[9],
			frontHand = skinsSprites[1].skin[10],
			backThigh = skinsSprites[1].skin[5],
			backShin = skinsSprites[1].skin[4],
			backFoot = skinsSprites[1].skin[0],
			frontThigh = skinsSprites[1].skin[13],
			frontShin = skinsSprites[1].skin[12],
			frontFoot = skinsSprites[1].skin[8]
		};
		skins.Add(sirDonDigidonCostume);

		// This skin leaves backHead unassigned, so it stays null.
		SkinStruct santaClausCostume = new SkinStruct() {
			id = 13,
			souls = 10,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Santa Claus Costume") == 0 ? false : true,
			name = "Santa Claus Costume",
			localizedName = ManagerSettings.language == "English" ? "Santa Claus Costume" : "Костюм Санта-Клауса",
			sprites = skinsSprites[2].skin,
			hips = skinsSprites[2].skin[16],
			spine = skinsSprites[2].skin[18],
			chest = skinsSprites[2].skin[7],
			neck = skinsSprites[2].skin[17],
			face = skinsSprites[2].skin[15],
			frontHead = skinsSprites[2].skin[11],
			backUpperArm = skinsSprites[2].skin[6],
			backForearm = skinsSprites[2].skin[1],
			backHand = skinsSprites[2].skin[2],
			frontUpperArm = skinsSprites[2].skin[14],
			frontForearm = skinsSprites[2].skin[9],
			frontHand = skinsSprites[2].skin[10],
			backThigh = skinsSprites[2].skin[5],
			backShin = skinsSprites[2].skin[4],
			backFoot = skinsSprites[2].skin[0],
			frontThigh = skinsSprites[2].skin[13],
			frontShin = skinsSprites[2].skin[12],
			frontFoot = skinsSprites[2].skin[8]
		};
		skins.Add(santaClausCostume);
	}

	private void InitializeCharacters() { //hardcode managed characters
        // поза 1 : стоячая
        // поза 2 : сидячая
        // поза 3 : высокомерная

        characters = new List<CharacterStruct>();

		// items[1] is Pulalker. The items are read by list position, which is why InitializeItems
		// must run first.
		CharacterStruct dolly = new CharacterStruct() {
			id = 14,
			isUnlocked = true,
			name = "Dolly",
			localizedName = ManagerSettings.language == "English" ? "Dolly" : "Кукленок",
			pose = 3,
			skin = skins[0],
			backItem = items[1].prefab
		};
		characters.Add(dolly);

		// items[2] is Kunaidur, used here for both hands.
		CharacterStruct sirDonDigidon = new CharacterStruct() {
			id = 15,
			souls = 10,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Sir Don Digidon") == 0 ? false : true,
			name = "Sir Don Digidon",
			localizedName = ManagerSettings.language == "English" ? "Sir Don Digidon" : "Сэр Дон Дигидон",
			pose = 2,
			skin = skins[1],
			backItem = items[2].prefab,
			frontItem = items[2].prefab
		};
		characters.Add(sirDonDigidon);

		CharacterStruct angryDolly = new CharacterStruct() {
			id = 16,
			souls = 15,
			isUnlocked = PlayerPrefs.GetInt("Unlocked Angry Dolly") == 0 ? false : true,
			name = "Angry Dolly",
			localizedName = ManagerSettings.language == "English" ? "Angry Dolly" : "Злой Кукленок",
			pose = 1,
			skin = skins[0],
			backItem = items[1].prefab,
			frontItem = items[1].prefab
		};
		characters.Add(angryDolly);

        // items[3] is Boomboster, used here for the back hand only.
        CharacterStruct misterTwister = new CharacterStruct() {
            id = 17,
            souls = 30,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Mister Twister") == 0 ? false : true,
            name = "Mister Twister",
            localizedName = ManagerSettings.language == "English" ? "Mister Twister" : "Мистер Твистер",
			pose = 1,
            skin = skins[0],
            backItem = items[3].prefab,
        };
        characters.Add(misterTwister);

        // items[4] is Rattatacker.
        CharacterStruct greatFastorio = new CharacterStruct() {
			id = 18,
			souls = 35,
			isUnlocked = PlayerPrefs.GetInt("Unlocked The Great Fastorio") == 0 ? false : true,
			name = "The Great Fastorio",
			localizedName = ManagerSettings.language == "English" ? "The Great Fastorio" : "Великий Фасторио",
			pose = 2,
			skin = skins[0],
			backItem = items[4].prefab
		};
		characters.Add(greatFastorio);

        // items[7] is Snowball and skins[2] is the Santa Claus costume.
        CharacterStruct santaClaus = new CharacterStruct() {
            id = 19,
            souls = 30,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Santa Claus") == 0 ? false : true,
            name = "Santa Claus",
            localizedName = ManagerSettings.language == "English" ? "Santa Claus" : "Санта-Клаус",
            pose = 3,
            skin = skins[2],
            backItem = items[7].prefab,
            frontItem = items[7].prefab
        };
        characters.Add(santaClaus);

        // items[6] is Bottle.
        CharacterStruct bottler = new CharacterStruct() {
            id = 20,
            souls = 25,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Bottler") == 0 ? false : true,
            name = "Bottler",
            localizedName = ManagerSettings.language == "English" ? "Bottler" : "Бутыликус",
            pose = 1,
            skin = skins[0],
            backItem = items[6].prefab,
            frontItem = items[6].prefab
        };
        characters.Add(bottler);
    }

    /// <summary>
    /// The one destructible is shared by both arenas through destructibles[0].
    /// </summary>
    private void InitializeDestructibles() {
        destructibles = new List<DestructibleStruct>();

        DestructibleStruct fenceWood = new DestructibleStruct {
            prefab = destructiblesPrefabs[0],
        };
        destructibles.Add(fenceWood);
    }

    private void InitializeArenas() {
        arenas = new List<ArenaStruct>();

        // Forest is hardcoded as unlocked, which gives GetRandomUnlockedArena at least one entry
        // it can return.
        ArenaStruct forest = new ArenaStruct {
            id = 21,
            isUnlocked = true,
            name = "Forest",
            localizedName = ManagerSettings.language == "English" ? "Forest" : "Лес",
            buildIndex = 2,
            destructible = destructibles[0],
        };
        arenas.Add(forest);

        // Mountains stays locked until UnlockArena writes "Unlocked Mountains".
        ArenaStruct mountains = new ArenaStruct {
            id = 22,
            souls = 20,
            isUnlocked = PlayerPrefs.GetInt("Unlocked Mountains") == 0 ? false : true,
            name = "Mountains",
            localizedName = ManagerSettings.language == "English" ? "Mountains" : "Горы",
            buildIndex = 3,
            destructible = destructibles[0],
        };
        arenas.Add(mountains);
    }

    /// <summary>
    /// The integer overload of Random.Range excludes its upper bound, so the index runs from 0 to
    /// Count - 1 and locked characters can also be returned.
    /// </summary>
    public CharacterStruct GetRandomCharacter() {

        // random character
		return characters[UnityEngine.Random.Range(0, characters.Count)];
	}
	
    /// <summary>
    /// The loop redraws until it hits an unlocked entry. Dolly at position 0 is hardcoded as
    /// unlocked, so one always exists. With 7 characters and only Dolly unlocked, it takes 7 draws
    /// on average.
    /// </summary>
    public CharacterStruct GetRandomUnlockedCharacter() {

        // get one random unlocked character
        int randomIndex = UnityEngine.Random.Range(0, characters.Count);
		while (!characters[randomIndex].isUnlocked) {
			randomIndex = UnityEngine.Random.Range(0, characters.Count);
		}
		return characters[randomIndex];
	}

    /// <summary>
    /// This uses the same redraw loop as GetRandomUnlockedCharacter. Forest at position 0 is always
    /// unlocked.
    /// </summary>
    public ArenaStruct GetRandomUnlockedArena() {

        // get one random unlocked arena
        int randomIndex = UnityEngine.Random.Range(0, arenas.Count);
        while (!arenas[randomIndex].isUnlocked) {
            randomIndex = UnityEngine.Random.Range(0, arenas.Count);
        }
        return arenas[randomIndex];
    }

    /// <summary>
    /// This draws without replacement: each pass moves one random remaining element to the output.
    /// For example, {0,1,2} with draws 1, 0, 0 gives {1,0,2}.
    /// </summary>
    private List<E> ShuffleList<E>(List<E> inputList) {
		List<E> randomList = new List<E>();

		// Working on a copy leaves the caller's list in its original order and size.
		List<E> originalList = new List<E>(inputList);
		int randomIndex = 0;

		while (originalList.Count > 0) {
			randomIndex = UnityEngine.Random.Range(0, originalList.Count);
			randomList.Add(originalList[randomIndex]);
			originalList.RemoveAt(randomIndex);
		}

		return randomList;
	}
}
