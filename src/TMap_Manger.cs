/*
 * Runs the map scene as a singleton MonoBehaviour. Awake finds or creates the map layer
 * components, Start hides the overlay panels and queues login, and Update advances a small delayed
 * state machine from login to game start. While the control panel is visible, Update also applies
 * poison damage and item 25/26 regeneration based on distance walked, then calls OnMapArea_Combat.
 * Builder_Map rebuilds every layer for TGameData.Instance.MapNo and resets the per-map trackers.
 * Login replies and gold returns arrive through the static TEventArgs.OnEventArgs event, which
 * Start subscribes to and OnDestroy removes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ionic.Zlib;
using Facebook.Unity;
using UnityEngine.Advertisements;

public partial class TMap_Manger : MonoBehaviour
{
	/// <summary>
	/// Cached singleton. Awake sets it, OnDestroy clears it, and Instance searches the scene only
	/// while it is null.
	/// </summary>
	static TMap_Manger FInstance = null;
	/// <summary>
	/// The state queued by Next. Update takes it once FNext_Delay reaches zero; None means nothing
	/// is pending.
	/// </summary>
	TGameState FNext_GameState = TGameState.None;
	TGameState FGameState = TGameState.None;
	/// <summary>
	/// Seconds left before the queued state runs. Update counts it down and clamps it at exactly 0.
	/// </summary>
	float FNext_Delay = 0f;
	/// <summary>
	/// Update clears this when Z is pressed; Wait_A_Button exposes it to callers.
	/// </summary>
	bool FWait_A_Button = false;
	
	/// <summary>
	/// Map layer builders. Awake resolves each one, so these are non-null afterwards, and
	/// Builder_Map rebuilds all of them together for the current map.
	/// </summary>
	TMapCells FMapCells = null;
	TMapTops FMapTops = null;
	TActTags FActTags = null;
	TActors FActors = null;
	TMapDoors FMapDoors = null;
	TMapTreasures FMapTreasures = null;
	TMapEvents FMapEvents = null;
	TMapAreas FMapAreas = null;
	TActor FActor = null;
	TMapDoor FMapDoor = null;
	TMapTreasure FMapTreasure = null;
	TMapEvent FMapEvent = null;
	TMapArea FMapArea = null;
	TActTag FActTag = null;
	
#region AUDIOCLIP
	public GameObject[] FX_Map_prefab_ary;
	/// <summary>
	/// Played when poison damage brings HP to zero, just before the player dies.
	/// </summary>
	public AudioClip Poisoning_Die_AudioClip;
	public AudioClip CombatStart_AudioClip;
	public AudioClip Item9_24_AudioClip;
	public AudioClip Item7_20_AudioClip;
	public AudioClip Use_Key_AudioClip;
	public AudioClip Open_Door_AudioClip;
	public AudioClip Open_Door2_AudioClip;
	public AudioClip Search_Info_AudioClip;
	public AudioClip Talk_Menu_AudioClip;
	public AudioClip Open_Treasure_AudioClip;
	public AudioClip Event55_0_AudioClip;
	public AudioClip Event55_1_AudioClip;
	public AudioClip Event55_2_AudioClip;
	public AudioClip Get_Item28_AudioClip;
	public AudioClip EarthQuake_AudioClip;
	public AudioClip FindGood_AudioClip;
	public AudioClip Owl_AudioClip;
	public AudioClip Ans_Pass_AudioClip;
	public AudioClip Ans_Wrong_AudioClip;
	public AudioClip Noice_Voice_AudioClip;
	public AudioClip Jump_AudioClip;
	public AudioClip Jump1_AudioClip;
	public AudioClip Dream_AudioClip;
	public AudioClip Press_Key_AudioClip;
	public AudioClip Sale_AudioClip;
	public AudioClip Buy_AudioClip;
	public AudioClip Hotel_AudioClip;
	public AudioClip OpenTop_AudioClip;
	public AudioClip CloseTop_AudioClip;
	public AudioClip Used_Error_AudioClip;
	public AudioClip HaHaHa_AudioClip;
	public AudioClip Run_AudioClip;
#endregion

#region BOAT_ARRAY
	/// <summary>
	/// Each row holds two floats.
	/// </summary>
	float[,] Boat0_ary = new float[,]
	{
		{13.106f, 25.137f},
		{13.604f, 25.137f},
		{13.604f, 26.737f},
		{17.751f, 26.732f},
		{17.766f, 27.677f},
		{18.223f, 27.677f},
	};
	
	/// <summary>
	/// Lists the rows of Boat0_ary in reverse order.
	/// </summary>
	float[,] Boat1_ary = new float[,]
	{
		{18.223f, 27.677f},
		{17.766f, 27.677f},
		{17.751f, 26.732f},
		{13.604f, 26.737f},
		{13.604f, 25.137f},
		{13.106f, 25.137f},
	};
	
	float[,] Boat2_ary = new float[,]
	{
		{16.346f, 19.055f},
		{17.431f, 19.055f},
		{17.431f, 20.044f},
		{16.821f, 20.044f},
		{16.821f, 22.274f},
		{16.189f, 22.274f},
		{16.189f, 22.601f},
		{15.431f, 22.601f},
		{15.431f, 23.261f},
		{16.506f, 23.955f},
		{16.506f, 25.446f},
		{17.466f, 25.446f},
		{17.466f, 26.752f},
		{17.801f, 26.752f},
		{17.801f, 27.23f},
	};
	
	/// <summary>
	/// Lists the rows of Boat2_ary in reverse order.
	/// </summary>
	float[,] Boat3_ary = new float[,]
	{
		{17.801f, 27.23f},
		{17.801f, 26.752f},
		{17.466f, 26.752f},
		{17.466f, 25.446f},
		{16.506f, 25.446f},
		{16.506f, 23.955f},
		{15.431f, 23.261f},
		{15.431f, 22.601f},
		{16.189f, 22.601f},
		{16.189f, 22.274f},
		{16.821f, 22.274f},
		{16.821f, 20.044f},
		{17.431f, 20.044f},
		{17.431f, 19.055f},
		{16.346f, 19.055f},
	};
	
	float[,] Boat4_ary = new float[,]
	{
		{14.241f, 23.536f},
		{15.455f, 23.536f},
		{15.455f, 22.595f},
		{16.174f, 22.595f},
		{16.174f, 22.265f},
		{16.82f, 22.265f},
		{16.82f, 20.041f},
		{17.433f, 20.041f},
		{17.433f, 19.055f},
		{16.343f, 19.055f},
	};
#endregion	
	
	/// <summary>
	/// Created in Awake and emptied on every Builder_Map.
	/// </summary>
	List<int> FMapArea_Type_List = null;
	/// <summary>
	/// Four ring images each for HP and MP. Awake finds them as children named with suffixes 0 to
	/// 3, Start hides them, and Update animates them.
	/// </summary>
	Image[] HP_Circle_Image_ary = new Image[4];
	Image[] MP_Circle_Image_ary = new Image[4];
	GameObject Stats_Monitor = null;
	bool FReset_Arms4_Flag = false;
	/// <summary>
	/// Per-map tables filled by Builder_Map. They stay null on maps without a case, and on maps
	/// whose gating event flag is positive.
	/// </summary>
	int[] FBgNo_ary = null;
	int[] FEnemy_ary = null;
	/// <summary>
	/// Real-time stamp taken at the start of each Builder_Map.
	/// </summary>
	public float MapTop_Time = 0f;
	/// <summary>
	/// Last sampled player position and accumulated walking distance. Vector3.zero means no sample
	/// yet, so the first frame after a reset adds no distance.
	/// </summary>
	Vector3 FPoisoning_Position = Vector3.zero;
	float FPoisoning_Distance = 0f;
	Vector3 FItem25_Position = Vector3.zero;
	/// <summary>
	/// Set to 1 second whenever the player moves while HP is below max. Ring animation runs until
	/// it counts down to 0.
	/// </summary>
	float FItem25_Disp_Time = 0f;
	float FItem25_Distance = 0f;
	Vector3 FItem26_Position = Vector3.zero;
	float FItem26_Disp_Time = 0f;
	float FItem26_Distance = 0f;
	int FOld_MapArea_Id = 0;
	float FPoisoning_Time = 0f;
	bool FEvent55_Flag = false;
	/// <summary>
	/// Builder_Map resets the position and Distance1 on every map. Distance0 is only assigned in
	/// the map cases that fill the tables.
	/// </summary>
	Vector3 FCombat_Position = Vector3.zero;
	float FCombat_Distance0 = 0f;
	float FCombat_Distance1 = 0f;
	/// <summary>
	/// A 36 by 6 table filled in the constructor. Entries not assigned there stay 0 because new int
	/// arrays are zero-filled.
	/// </summary>
	int[,] FItem15_Maze_Data_ary = null;
	
	/// <summary>
	/// Only fills table data. Scene lookups wait for Awake.
	/// </summary>
	public TMap_Manger() : base()
	{
		FItem15_Maze_Data_ary = new int[36, 6];
		
		// Sparse fill: only the indices listed here get non-zero values.
		FItem15_Maze_Data_ary[1, 4] = 17;
		FItem15_Maze_Data_ary[2, 2] = 15;
		FItem15_Maze_Data_ary[3, 2] = 16;
		
		FItem15_Maze_Data_ary[4, 2] = 13;
		FItem15_Maze_Data_ary[5, 2] = 10;
		FItem15_Maze_Data_ary[6, 0] = 9;
		
		FItem15_Maze_Data_ary[7, 2] = 8;
		FItem15_Maze_Data_ary[8, 2] = 5;
		FItem15_Maze_Data_ary[9, 2] = 2;
		
		FItem15_Maze_Data_ary[10, 4] = 3;
		FItem15_Maze_Data_ary[11, 4] = 4;
		FItem15_Maze_Data_ary[11, 5] = 4;
		
		FItem15_Maze_Data_ary[12, 2] = 7;
		FItem15_Maze_Data_ary[12, 3] = 4;
		
		FItem15_Maze_Data_ary[13, 2] = 6;
		FItem15_Maze_Data_ary[13, 3] = 4;
		
		FItem15_Maze_Data_ary[14, 2] = 9;
		FItem15_Maze_Data_ary[14, 3] = 4;
		
		FItem15_Maze_Data_ary[15, 0] = 8;
		FItem15_Maze_Data_ary[15, 1] = 4;
		
		FItem15_Maze_Data_ary[16, 2] = 11;
		FItem15_Maze_Data_ary[16, 3] = 4;
		
		FItem15_Maze_Data_ary[17, 2] = 14;
		FItem15_Maze_Data_ary[17, 3] = 4;
		
		FItem15_Maze_Data_ary[18, 2] = 15;
		FItem15_Maze_Data_ary[18, 3] = 4;
		
		FItem15_Maze_Data_ary[19, 2] = 17;
		FItem15_Maze_Data_ary[19, 3] = 4;
		
		FItem15_Maze_Data_ary[20, 2] = 19;
		FItem15_Maze_Data_ary[20, 3] = 4;
	}
	
#region PROPERTY
	/// <summary>
	/// Returns the cached instance, or looks up the component on the object named Map_Manger and
	/// caches it.
	/// </summary>
	public static TMap_Manger Instance
	{
		get
		{
			if ((FInstance == null))
			{
				FInstance = THelper.Get_Component<TMap_Manger>("Map_Manger", true);
			}
			return FInstance;
		}
	}
	
	/// <summary>
	/// Looked up on every read, never cached, so it follows MapNo after Builder_Map remaps maps 34
	/// and 35.
	/// </summary>
	public TMap_Data Map_Data
	{
		get
		{
			return TGameData.Instance.Get_Map_Data(TGameData.Instance.MapNo);
		}
	}
#endregion
	/// <summary>
	/// Queues a state to run after delay seconds. Passing None also clears FGameState, cancelling
	/// anything pending. For example, Next(GameOver, 1f) makes Update call OnNext_GameOver about
	/// one second later.
	/// </summary>
	void Next(TGameState _state, float delay = 0f)
	{
		FNext_Delay = delay;
		FNext_GameState = _state;
		if ((_state == TGameState.None))
		{
			FGameState = TGameState.None;
		}
	}
	
   	public bool Wait_A_Button()
   	{
   		return FWait_A_Button;
   	}
	
	// Use this for initialization
	void Awake()
	{
		// Set here so Instance never has to search for this object.
		FInstance = this;
		FMapArea_Type_List = new List<int>();
		
		// When the named object is missing, a new empty GameObject with that name receives the
		// component, so every layer field below is usable.
		FMapCells = THelper.Get_Component<TMapCells>("MapCells", false);
		if ((FMapCells == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "MapCells";
			FMapCells = _obj.AddComponent<TMapCells>();
		}
		FMapTops = THelper.Get_Component<TMapTops>("MapTops", false);
		if ((FMapTops == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "MapTops";
			FMapTops = _obj.AddComponent<TMapTops>();
		}
		FActTags = THelper.Get_Component<TActTags>("ActTags", false);
		if ((FActTags == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "ActTags";
			FActTags = _obj.AddComponent<TActTags>();
		}
		FActors = THelper.Get_Component<TActors>("Actors", false);
		if ((FActors == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "Actors";
			FActors = _obj.AddComponent<TActors>();
		}
		FMapDoors = THelper.Get_Component<TMapDoors>("MapDoors", false);
		if ((FMapDoors == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "MapDoors";
			FMapDoors = _obj.AddComponent<TMapDoors>();
		}
		FMapTreasures = THelper.Get_Component<TMapTreasures>("MapTreasures", false);
		if ((FMapTreasures == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "MapTreasures";
			FMapTreasures = _obj.AddComponent<TMapTreasures>();
		}
		FMapEvents = THelper.Get_Component<TMapEvents>("MapEvents", false);
		if ((FMapEvents == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "MapEvents";
			FMapEvents = _obj.AddComponent<TMapEvents>();
		}
		FMapAreas = THelper.Get_Component<TMapAreas>("MapAreas", false);
		if ((FMapAreas == null))
		{
			GameObject _obj = new GameObject();
			_obj.name = "MapAreas";
			FMapAreas = _obj.AddComponent<TMapAreas>();
		}
		// Indices 0 to 3 match the ring loops in Update.
		for (int i = 0; (i < 4); i++)
		{
			HP_Circle_Image_ary[i] = THelper.GetChild_Component<Image>(gameObject, string.Format("HP_Circle_Image{0}", i), true);
			MP_Circle_Image_ary[i] = THelper.GetChild_Component<Image>(gameObject, string.Format("MP_Circle_Image{0}", i), true);
		}
	}
	
	/// <summary>
	/// Wraps action in a listener that ignores the event data, and appends it as a new entry.
	/// Existing entries are kept, so calling this twice for the same type fires the action twice.
	/// </summary>
	void AddEventTrigger(UnityEngine.EventSystems.EventTrigger eventTrigger, UnityEngine.EventSystems.EventTriggerType triggerType, UnityEngine.Events.UnityAction action)
	{
		UnityEngine.EventSystems.EventTrigger.TriggerEvent triggerEvent = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
		triggerEvent.AddListener((eventData) => { action(); });
		UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry()
		{
			callback = triggerEvent,
			eventID = triggerType
		};
		eventTrigger.triggers.Add(entry);
	}
	
	void Start()
	{
		// Panels are hidden first. Login is then queued with no delay, so the first Update handles
		// it.
		THelper.Init_Screen_FrameRate();
		THelper.AdMob_Banner_Show();
		// OnDestroy removes this with a new delegate object. That works because delegate equality
		// compares target and method.
		TEventArgs.OnEventArgs += new TEventArgs.OnEventArgsHandler(OnEventArgs);
		TFights_Manger.Instance.Hiden();
		TOptions_Plane.Instance.Hiden();
		TTips_Plane.Instance.Hiden();
		TBlood_Image.Instance.Hiden();
		TFights_Plane.Instance.Hiden();
		TCircle_Mask.Instance.Mask();
		TUsed_Items_Plane.Instance.Hiden();
		TGameOver_Image.Instance.Hiden();
		TShop_Plane.Instance.Hiden();
		for (int i = 0; (i < 4); i++)
		{
			HP_Circle_Image_ary[i].gameObject.SetActive(false);
			MP_Circle_Image_ary[i].gameObject.SetActive(false);
		}
		Next(TGameState.Req_Login);
	}
	
	/// <summary>
	/// Rebuilds every layer for the current map and resets the per-map state. Start_Game calls it
	/// before placing the player.
	/// </summary>
	void Builder_Map()
	{
		// In play mode, maps 34 and 35 are chosen by event flag 53. A flag of -1 loads 34 and any
		// other value loads 35, whichever of the two was requested.
		if (Application.isPlaying)
		{
			if ((TGameData.Instance.MapNo == 35) || (TGameData.Instance.MapNo == 34))
			{
				if ((TGameData.Instance.Get_Events_Flag(53) == -1))
				{
					TGameData.Instance.MapNo = 34;
				}
				else
				{
					TGameData.Instance.MapNo = 35;
				}
			}
		}
		// The layers are built in a fixed order, all from the same map number after the remap
		// above.
		MapTop_Time = Time.realtimeSinceStartup;
		FMapCells.Builder_Map(TGameData.Instance.MapNo);
		FMapTops.Builder_Map(TGameData.Instance.MapNo);
		FActTags.Builder_Map(TGameData.Instance.MapNo);
		FActors.Builder_Map(TGameData.Instance.MapNo);
		FMapDoors.Builder_Map(TGameData.Instance.MapNo);
		FMapTreasures.Builder_Map(TGameData.Instance.MapNo);
		FMapEvents.Builder_Map(TGameData.Instance.MapNo);
		FMapAreas.Builder_Map(TGameData.Instance.MapNo);
		FMapArea_Type_List.Clear();
		TGameData.Instance.Set_Maps_Flag(TGameData.Instance.MapNo, true);
		// Resetting the positions to zero restarts the distance sampling in Update, so movement
		// across a map change is not counted.
		FReset_Arms4_Flag = false;
		FCombat_Position = Vector3.zero;
		FItem25_Position = Vector3.zero;
		FItem26_Position = Vector3.zero;
		FPoisoning_Position = Vector3.zero;
		FBgNo_ary = null;
		FEnemy_ary = null;
		FCombat_Distance1 = 0f;
		// Map 0 takes the else branch and turns the map icon off. Positive map numbers without a
		// case leave both tables null.
		if ((TGameData.Instance.MapNo > 0))
		{
			switch (TGameData.Instance.MapNo)
			{
				// Most cases fill the tables only while their event flag is at most 0. Maps 14,
				// 31, 32 and 33 fill them unconditionally.
				case 13:
					if ((TGameData.Instance.Get_Events_Flag(2) <= 0))
					{
						FBgNo_ary = new int[]{21, 22};
						FEnemy_ary = new int[]{4};
						FCombat_Distance0 = 1f;
					}
					break;
				case 14:
					FBgNo_ary = new int[]{19, 20};
					FEnemy_ary = new int[]{8};
					FCombat_Distance0 = 0.8f;
					break;
				case 15:
				case 16:
					if ((TGameData.Instance.Get_Events_Flag(7) <= 0))
					{
						FBgNo_ary = new int[]{21, 22};
						FEnemy_ary = new int[]{15, 16};
						FCombat_Distance0 = 0.6f;
					}
					break;
				case 17:
					if ((TGameData.Instance.Get_Events_Flag(12) <= 0))
					{
						FBgNo_ary = new int[]{5, 6, 7, 8};
						FEnemy_ary = new int[]{22};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 18:
				case 19:
				case 20:
				case 21:
					if ((TGameData.Instance.Get_Events_Flag(21) <= 0))
					{
						FBgNo_ary = new int[]{21, 22};
						FEnemy_ary = new int[]{27, 28, 29};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 22:
					if ((TGameData.Instance.Get_Events_Flag(23) <= 0))
					{
						FBgNo_ary = new int[]{21, 22};
						FEnemy_ary = new int[]{31};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 23:
					if ((TGameData.Instance.Get_Events_Flag(23) <= 0))
					{
						FBgNo_ary = new int[]{7, 8};
						FEnemy_ary = new int[]{31};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 24:
				case 25:
				case 26:
				case 27:
					if ((TGameData.Instance.Get_Events_Flag(26) <= 0))
					{
						FBgNo_ary = new int[]{11, 12, 13};
						FEnemy_ary = new int[]{36, 37};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 28:
				case 29:
					if ((TGameData.Instance.Get_Events_Flag(48) <= 0))
					{
						FBgNo_ary = new int[]{19, 20};
						FEnemy_ary = new int[]{42, 43};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 30:
					if ((TGameData.Instance.Get_Events_Flag(48) <= 0))
					{
						FBgNo_ary = new int[]{7, 8};
						FEnemy_ary = new int[]{42, 43};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 31:
					FBgNo_ary = new int[]{7, 8};
					FEnemy_ary = new int[]{47};
					FCombat_Distance0 = 0.5f;
					break;
				case 32:
				case 33:
					FBgNo_ary = new int[]{19, 20};
					FEnemy_ary = new int[]{47};
					FCombat_Distance0 = 0.5f;
					break;
				case 36:
				case 37:
				case 38:
				case 39:
					if ((TGameData.Instance.Get_Events_Flag(59) <= 0))
					{
						FBgNo_ary = new int[]{19, 20};
						FEnemy_ary = new int[]{49, 50, 51};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 40:
				case 41:
				case 42:
					if ((TGameData.Instance.Get_Events_Flag(59) <= 0))
					{
						FBgNo_ary = new int[]{19, 20};
						FEnemy_ary = new int[]{49, 50, 51};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 45:
					if ((TGameData.Instance.Get_Events_Flag(50) <= 0))
					{
						FBgNo_ary = new int[]{21, 22};
						FEnemy_ary = new int[]{49, 50, 51};
						FCombat_Distance0 = 0.5f;
					}
					break;
				case 46:
					if ((TGameData.Instance.Get_Events_Flag(50) <= 0))
					{
						FBgNo_ary = new int[]{5, 6};
						FEnemy_ary = new int[]{49, 50, 51};
						FCombat_Distance0 = 0.5f;
					}
					break;
			}
		}
		else
		{
			TControl_Plane.Instance.Map_Icon_Off();
		}
	}
	
	/// <summary>
	/// Unsubscribes from the static event so it no longer holds this destroyed component, and
	/// clears the singleton.
	/// </summary>
	void OnDestroy()
	{
		TEventArgs.OnEventArgs -= new TEventArgs.OnEventArgsHandler(OnEventArgs);
		FInstance = null;
	}
	
	/// <summary>
	/// Ret_Login just queues the matching state. Ret_Load_Gold acts only for a positive amount on
	/// the current save slot. For example, Gold 50 for the active slot shows menu text 89 formatted
	/// with 50, and the toast callback adds 50 to Gold and refreshes the display.
	/// </summary>
	void OnEventArgs(TEventArgs e)
	{
		switch (e.ID)
		{
			case TEventArgs.IDs.Ret_Login:
				Next(TGameState.Ret_Login);
				break;
			case TEventArgs.IDs.Ret_Load_Gold:
			{
				int _gold = e.Get<int>("Gold");
				int _slot = e.Get<int>("Slot");
				if ((_gold > 0) && (TGameData.Instance.Slot == _slot))
				{
					TMessage_Toast.Instance.Show(string.Format(TText_Datas.Instance.Get_Menu_Text(89), _gold), delegate()
					{
						TGameData.Instance.Gold = TGameData.Instance.Gold + _gold;
						TStatus_Plane.Instance.Update_Gold();
					},
					5f);
				}
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Z clears the button wait only while one is pending.
		if (Input.GetKeyDown(KeyCode.Z) && FWait_A_Button)
		{
			FWait_A_Button = false;
		}
		// Escape opens the back window only when none of these five panels is open. The return
		// skips the rest of this frame, including state dispatch and the poison step.
		if (((TOptions_Plane.Instance.gameObject.activeSelf == false) && (TUsed_Items_Plane.Instance.gameObject.activeSelf == false) && (TTips_Plane.Instance.gameObject.activeSelf == false) && (TShop_Plane.Instance.gameObject.activeSelf == false) && (TFights_Plane.Instance.gameObject.activeSelf == false)))
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				TBack_Window.Instance.Show();
				return;
			}
		}
		// Clamping to exactly 0 is what lets the equality test below fire.
		if ((FNext_Delay > 0f))
		{
			FNext_Delay -= Time.deltaTime;
			if ((FNext_Delay < 0f))
			{
				FNext_Delay = 0f;
			}
		}
		// The queued state is cleared before the switch, so any Next call made inside a case
		// queues work for a later frame instead of being lost.
		if (((FNext_Delay == 0f) && (FNext_GameState != TGameState.None)))
		{
			FGameState = FNext_GameState;
			FNext_GameState = TGameState.None;
			switch (FGameState)
			{
				case TGameState.Req_Login:
					// If already logged in, it skips to Ret_Login. Otherwise it shows the busy
					// window, and the reply comes back through OnEventArgs.
					if (TSend_Cmd.Is_Login())
					{
						Next(TGameState.Ret_Login);
					}
					else
					{
						TBusy_Window.Instance.Show();
						TClient.Instance.Req_Login();
					}
					break;
				case TGameState.Ret_Login:
					TBusy_Window.Instance.Hiden();
					Next(TGameState.Start_Game);
					break;
				case TGameState.Start_Game:
					TGameData.Instance.Load();
					// Admin saves get items 0 to 31 set to 10, arms 0 to 28 set to 1, and internal
					// force flags 0 to 7 set.
					if (TGameData.Instance.Admin_Flag)
					{
						for (int i = 0; (i < 32); i++)
						{
							TGameData.Instance.Set_Item_CC(i, 10);
						}
						for (int i = 0; (i < 29); i++)
						{
							TGameData.Instance.Set_Arms_CC(i, 1);
						}
						for (int i = 0; (i < 8); i++)
						{
							TGameData.Instance.Set_Internal_Forces_Flag(i, true);
						}
					}
					if ((TGameData.Instance.Poisoning != 0))
					{
						TBlood_Image.Instance.Show();
					}
					else
					{
						TBlood_Image.Instance.Hiden();
					}
					// The map is built before the player is placed at the saved coordinates,
					// because Builder_Map may change MapNo.
					Builder_Map();
					TPlayer.Instance.Position = new Vector3(TGameData.Instance.Player_X, TGameData.Instance.Player_Y, 0f);
					TText_Plane.Instance.Hiden();
					TCameraFollow.Instance.Init();
					TCameraFollow.Instance.Target = TPlayer.Instance.gameObject;
					TStatus_Plane.Instance.Show();
					if ((TGameData.Instance.Poisoning != 0))
					{
						TBlood_Image.Instance.Show();
					}
					else
					{
						TBlood_Image.Instance.Hiden();
					}
					// Init receives true only on map 0.
					TPlayer.Instance.Init(TGameData.Instance.MapNo == 0);
					TPlayer.Instance.RpgDir = TGameData.Instance.Player_Dir;
					Instance.Map_On();
					TStatus_Plane.Instance.Hiden();
					TControl_Plane.Instance.Map_Icon_Off();
					TControl_Plane.Instance.Hiden();
					// The fade is centred 1.28 units above the player's position.
					TCircle_Mask.Instance.FaderOut(TPlayer.Instance.Position + new Vector3(0f, 1.28f, 0f), 0.5f, true);
					Show_MapName();
					TLoadGame_Client.Instance.Req_Load_Gold(TGameData.Instance.Slot);
					// On map 2, the event coroutine starts while event flag 0 is still -1.
					if ((TGameData.Instance.MapNo == 2) && (TGameData.Instance.Get_Events_Flag(0) == -1))
					{
						StartCoroutine(OnCoroutine_Disp_Event0());
					}
					TMap_Contect.Instance.Exp_Booster_Image.gameObject.SetActive((TGameData.Instance.Exp_Booster_Day > 0));
					break;
				case TGameState.Retry:
					OnNext_Retry();
					break;
				case TGameState.GameOver:
					OnNext_GameOver();
					break;
			}
		}
		// An open text plane forces the control panel closed, which also pauses the per-frame
		// effects below.
		if ((TText_Plane.Instance.gameObject.activeSelf && TControl_Plane.Instance.gameObject.activeSelf))
		{
			TControl_Plane.Instance.Hiden();
		}
		// Poison, regeneration and area combat all run only while the control panel is visible.
		if (TControl_Plane.Instance.gameObject.activeSelf)
		{
			float _delta;
			// Only positive poisoning deals damage. Each time more than 5 units are walked, HP
			// drops by (int)(Max_HP * Poisoning / 300). For example, Max_HP 300 with Poisoning 30
			// loses 30 HP per step. HP is clamped at 0, and at 0 the player dies and GameOver
			// follows after 1 second.
			if ((TGameData.Instance.Poisoning > 0))
			{
				_delta = 0f;
				if ((FPoisoning_Position != Vector3.zero))
				{
					_delta = Vector3.Distance(FPoisoning_Position, TPlayer.Instance.transform.position);
					if ((_delta > 0f))
					{
						FPoisoning_Distance += _delta;
					}
				}
				FPoisoning_Position = TPlayer.Instance.transform.position;
				if ((FPoisoning_Distance > 5f))
				{
					FPoisoning_Distance = 0f;
					TCameraFilter.Instance.Show_Color_Invert(0.25f);
					Disp_Map_FX(0, TPlayer.Instance.gameObject.transform);
					TStatus_Plane.Instance.Show_Shake(0.25f);
					TControl_Plane.Instance.Show_Shake(0.25f);
					TGameData.Instance.HP = TGameData.Instance.HP - (int)(TGameData.Instance.Max_HP * (TGameData.Instance.Poisoning / 300f));
					if ((TGameData.Instance.HP <= 0))
					{
						TGameData.Instance.HP = 0;
					}
					TStatus_Plane.Instance.Update_HP();
					if ((TGameData.Instance.HP == 0))
					{
						THelper.PlaySound(Poisoning_Die_AudioClip);
						TPlayer.Instance.Die();
						TControl_Plane.Instance.Hiden();
						Next(TGameState.GameOver, 1f);
					}
				}
			}
			else
			{
				FPoisoning_Position = Vector3.zero;
			}
			// With item 25 and HP below max, each stretch of more than 10 units walked restores 1
			// HP, capped at Max_HP. At full HP the position is reset, so distance stops
			// accumulating.
			if ((TGameData.Instance.Get_Item_CC(25) > 0))
			{
				if ((TGameData.Instance.HP < TGameData.Instance.Max_HP))
				{
					_delta = 0f;
					if ((FItem25_Position != Vector3.zero))
					{
						_delta = Vector3.Distance(FItem25_Position, TPlayer.Instance.transform.position);
						if ((_delta > 0f))
						{
							FItem25_Distance += _delta;
							FItem25_Disp_Time = 1f;
						}
					}
					FItem25_Position = TPlayer.Instance.transform.position;
					if ((FItem25_Distance > 10f))
					{
						FItem25_Distance = 0f;
						TGameData.Instance.HP = TGameData.Instance.HP + 1;
						if (TGameData.Instance.HP > TGameData.Instance.Max_HP)
						{
							TGameData.Instance.HP = TGameData.Instance.Max_HP;
						}
						TStatus_Plane.Instance.Update_HP();
					}
				}
				else
				{
					FItem25_Position = Vector3.zero;
				}
				// Each ring's phase is (int)(realtime*100 + p*16) % 100. For example, at realtime
				// 12.345 with p = 2, that is 1266 % 100 = 66. Scale is then 0.66 and alpha comes
				// from Mathfx.easeInExpo between 1 and 0, and the 16 offset staggers the four
				// rings. All rings hide once the timer reaches 0.
				if ((FItem25_Disp_Time > 0f))
				{
					Color Img_Color;
					FItem25_Disp_Time -= Time.deltaTime;
					if ((FItem25_Disp_Time < 0f))
					{
						FItem25_Disp_Time = 0f;
					}
					Img_Color = Color.yellow;
					for (int p = 0; (p < 4); p++)
					{
						float rate = (int)((Time.realtimeSinceStartup * 100f) + (p * 16)) % 100;
						if (HP_Circle_Image_ary[p].gameObject.activeSelf == false)
						{
							HP_Circle_Image_ary[p].gameObject.SetActive(true);
						}
						Img_Color.a = Mathfx.easeInExpo(1f, 0f, rate / 100f);
						HP_Circle_Image_ary[p].color = Img_Color;
						HP_Circle_Image_ary[p].transform.localScale = (Vector3.one * Mathf.Lerp(0f, 1f, rate / 100f));
					}
					if ((FItem25_Disp_Time == 0f))
					{
						for (int p = 0; (p < 4); p++)
						{
							HP_Circle_Image_ary[p].gameObject.SetActive(false);
						}
					}
				}
			}
			// Same scheme as item 25, but restores MP toward Max_MP and animates the MP rings,
			// also in yellow.
			if ((TGameData.Instance.Get_Item_CC(26) > 0))
			{
				if ((TGameData.Instance.MP < TGameData.Instance.Max_MP))
				{
					_delta = 0f;
					if ((FItem26_Position != Vector3.zero))
					{
						_delta = Vector3.Distance(FItem26_Position, TPlayer.Instance.transform.position);
						if ((_delta > 0f))
						{
							FItem26_Distance += _delta;
							FItem26_Disp_Time = 1f;
						}
					}
					FItem26_Position = TPlayer.Instance.transform.position;
					if ((FItem26_Distance > 10f))
					{
						FItem26_Distance = 0f;
						TGameData.Instance.MP = TGameData.Instance.MP + 1;
						if (TGameData.Instance.MP > TGameData.Instance.Max_MP)
						{
							TGameData.Instance.MP = TGameData.Instance.Max_MP;
						}
						TStatus_Plane.Instance.Update_MP();
					}
				}
				else
				{
					FItem26_Position = Vector3.zero;
				}
				if ((FItem26_Disp_Time > 0f))
				{
					Color Img_Color;
					FItem26_Disp_Time -= Time.deltaTime;
					if ((FItem26_Disp_Time < 0f))
					{
						FItem26_Disp_Time = 0f;
					}
					Img_Color = Color.yellow;
					for (int p = 0; (p < 4); p++)
					{
						float rate = (int)((Time.realtimeSinceStartup * 100f) + (p * 16)) % 100;
						if (MP_Circle_Image_ary[p].gameObject.activeSelf == false)
						{
							MP_Circle_Image_ary[p].gameObject.SetActive(true);
						}
						Img_Color.a = Mathfx.easeInExpo(1f, 0f, rate / 100f);
						MP_Circle_Image_ary[p].color = Img_Color;
						MP_Circle_Image_ary[p].transform.localScale = (Vector3.one * Mathf.Lerp(0f, 1f, rate / 100f));
					}
					if ((FItem26_Disp_Time == 0f))
					{
						for (int p = 0; (p < 4); p++)
						{
							MP_Circle_Image_ary[p].gameObject.SetActive(false);
						}
					}
				}
			}
			// Called every frame while the control panel is visible, after the poison and
			// regeneration steps.
			OnMapArea_Combat();
		}
	}
	
	/// <summary>
	/// Returns a delegate of type T bound to the first component on _obj whose type has a public
	/// method with this name, or null if none does.
	/// </summary>
	Delegate GetMethod<T>(GameObject _obj, string name)
	{
		MonoBehaviour[] mono_ary = _obj.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour mono in mono_ary)
		{
			if ((mono.GetType().GetMethod(name) != null))
			{
				return Delegate.CreateDelegate(typeof(T), mono, name);
			}
		}
		return null;
	}
	
	/// <summary>
	/// Asks TMapAreas.Instance rather than the FMapAreas field resolved in Awake.
	/// </summary>
	public bool Check_In_MapArea_Type(int _type)
	{
		return TMapAreas.Instance.Check_In_Type(_type);
	}
}
