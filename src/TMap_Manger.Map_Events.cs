/*
 * Scripted map events: a search result is dispatched by map number, event id and saved event
 * flags, and each branch runs a coroutine that plays dialogue and effects, waits on player input,
 * and then changes game data, map tiles or the player's state. Most coroutines share one shape:
 * they call Display_Talk_Info first, poll a TText_Plane property once per frame until text or a
 * menu finishes, and end with _ins.Hiden(true) and Actor_Info.Hiden(). The eight-switch puzzle on
 * map 11 is shared by OnCoroutine_Disp_Item28, Check_Item28_Status and
 * OnCoroutine_Disp_Item28_Well through the Type field of map events 1 to 8.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

///////////////////////////////////////////////////
public partial class TMap_Manger : MonoBehaviour {
  #region --Disp_Map_Event--
  //D:地圖訊息資訊:TMapEvent.Id
  //0:Default
  //1:警示圖片
  //2:地圖寶物箱.
  private void Disp_Map_Event() {

    // The sound plays for every search, even when no branch matches. Map 0 handles event ids 1 and
    // 2, map 5 only id 1, map 11 ids 1 to 8, and map 30 only id 1. On a known map with any other
    // id, nothing starts and the search pointer stays visible.
    THelper.PlaySound(Search_Info_AudioClip);
    if (TGameData.Instance.MapNo == 0) {
      if (FMapEvent.Id == 1) {
        StartCoroutine(OnCoroutine_Disp_Event22());
      } else if (FMapEvent.Id == 2) {
        StartCoroutine(OnCoroutine_Disp_Arms28());
      }
    } else if ((TGameData.Instance.MapNo == 5) && (FMapEvent.Id == 1)) {
      StartCoroutine(OnCoroutine_Disp_Event39());
    } else if (TGameData.Instance.MapNo == 11) {
      if ((FMapEvent.Id >= 1) && (FMapEvent.Id <= 8)) {
        StartCoroutine(OnCoroutine_Disp_Item28());
      }
    } else if (TGameData.Instance.MapNo == 30) {
      if (FMapEvent.Id == 1) {
        // Flags are tested in order, so flag 29 at -1 wins over any value of flag 48. Only when
        // flag 29 is not -1 does flag 48 choose between -1, 1 and anything else.
        if (TGameData.Instance.Get_Events_Flag(29) == -1) {
          StartCoroutine(OnCoroutine_Disp_Event29());
        } else if (TGameData.Instance.Get_Events_Flag(48) == -1) {
          StartCoroutine(OnCoroutine_Disp_Event48());
        } else if (TGameData.Instance.Get_Events_Flag(48) == 1) {
          StartCoroutine(OnCoroutine_Disp_Event48_1());
        } else {
          StartCoroutine(OnCoroutine_Disp_Event29_0());
        }
      }
    } else {
      // Reached only when MapNo is none of 0, 5, 11 or 30; maps 5 and 11 with other ids do not
      // land here.
      TSearch_Ptr.Instance.Hiden();
    }
  }
  /// <summary>
  /// The outcome depends on holding item 21. With it, the player gets a yes/no menu; without it,
  /// two info texts play and the player only leaves.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Event22() {
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();
    // Check_Disp_Text_End is polled before a menu opens. Wait_Text_Flag is polled where text is
    // the last step of a branch.
    if (TGameData.Instance.Get_Item_CC(21) > 0) {
      _ins.Display_Info_Text(20, TGameData.Instance.Player_Name);
      while (_ins.Check_Disp_Text_End) {
        yield return null;
      }

      THelper.PlaySound(Talk_Menu_AudioClip);
      _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(57), TText_Datas.Instance.Get_Menu_Text(49));
      while (_ins.Wait_Talk_Menu) {
        yield return null;
      }
      // Answer 0 is the first menu entry (menu text 57). Any other answer skips straight to the
      // closing Hiden calls, so nothing is spent.
      if (_ins.Talk_Menu_Ans == 0) {
        _ins.Hiden_Text();

        TCameraFilter.Instance.Show_FX_EarthQuake(0.50f);
        Disp_Map_FX(12, FMapEvent.transform);
        yield return new WaitForSeconds(0.25f);

        TSearch_Ptr.Instance.Hiden();
        FMapEvent.Hiden();
        yield return new WaitForSeconds(0.75f);

        _ins.Display_Picture(36, 1.0f);
        _ins.Display_Info_Text(22, TGameData.Instance.Player_Name, TText_Datas.Instance.Get_Item_Name(21));
        while (_ins.Wait_Text_Flag) {
          yield return null;
        }
        _ins.Hiden_Picture();

        // Game data changes only after the reward message is dismissed. The item count goes to
        // zero, flag 22 becomes 1, and flag 23 becomes -1.
        TGameData.Instance.Set_Item_CC(21, 0);
        TGameData.Instance.Set_Events_Flag(22, 1);
        TGameData.Instance.Set_Events_Flag(23, -1);

      }

    } else {
      _ins.Display_Info_Text(20, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }
      _ins.Display_Info_Text(21, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }

    }

    // Every path ends here, which undoes the talk icon shown at the start.
    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }
  /// <summary>
  /// Flag 39 above zero means the event is already done and only text 1 plays. Otherwise the player
  /// can open the moon/sun window, and the value of Input_Status decides reward, punishment or
  /// nothing.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Event39() {
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();

    if (TGameData.Instance.Get_Events_Flag(39) > 0) {
      _ins.Display_Event_Text(39, 1, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }

    } else {
      _ins.Display_Event_Text(39, 2, TGameData.Instance.Player_Name);
      while (_ins.Check_Disp_Text_End) {
        yield return null;
      }

      THelper.PlaySound(Talk_Menu_AudioClip);
      _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(63), TText_Datas.Instance.Get_Menu_Text(49));
      while (_ins.Wait_Talk_Menu) {
        yield return null;
      }
      if (_ins.Talk_Menu_Ans == 0) {
        _ins.Hiden_Text();

        // The window is modal in effect. The coroutine loops until its GameObject deactivates,
        // with a fade bracketing the wait.
        TMap_Contect.Instance.FaderIn();
        TMoonSunTime_Window.Instance.Show();
        while (TMoonSunTime_Window.Instance.gameObject.activeSelf == true) {
          yield return null;
        }
        TMap_Contect.Instance.FaderOut();

        // Input_Status above zero is success and below zero is failure. Exactly zero falls through
        // both branches with no change.
        if (TMoonSunTime_Window.Instance.Input_Status > 0) {
          _ins.Display_Event_Text(39, 3, TGameData.Instance.Player_Name);
          while (_ins.Wait_Text_Flag) {
            yield return null;
          }

          TGameData.Instance.Set_Item_CC(27, 0);
          TGameData.Instance.Set_Item_CC(28, 0);
          TGameData.Instance.Set_Item_CC(29, 0);

          // The circle mask centres 1.28 units above the player's position. The same offset is
          // used for FaderOut, so the mask opens and closes on the same point.
          TCircle_Mask.Instance.FaderIn(TPlayer.Instance.Position + new Vector3(0, 1.28f, 0), 1.0f);

          yield return new WaitForSeconds(2.0f);

          TGameData.Instance.Set_Events_Flag(39, 1);
          TGameData.Instance.Set_Events_Flag(40, -1);

          // The map is rebuilt after flags 39 and 40 are written, so Builder_Map already sees the
          // new flags. This happens between the mask's FaderIn and FaderOut.
          Builder_Map();

          TCircle_Mask.Instance.FaderOut(TPlayer.Instance.Position + new Vector3(0, 1.28f, 0), 1.0f, true);

        } else if (TMoonSunTime_Window.Instance.Input_Status < 0) {
          // On failure the player is left with Poisoning at 30 and the blood overlay shown; no
          // flag changes, so the event can be tried again.
          _ins.Display_Event_Text(39, 4, TGameData.Instance.Player_Name);
          while (_ins.Check_Disp_Text_End) {
            yield return null;
          }


          _ins.Hiden_Text();

          Disp_Map_FX(1, TPlayer.Instance.transform);
          yield return new WaitForSeconds(1.0f);


          TGameData.Instance.Poisoning = 30;
          TBlood_Image.Instance.Show();


        }

      }

    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }
  /// <summary>
  /// A player holding item 30 may enter on answer 0. Any other answer plays text 2 and moves the
  /// player away with OnRpg_MoveTo(0, 82, 2).
  /// </summary>
  IEnumerator OnCoroutine_Disp_Event55_Enter() {
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();

    THelper.PlaySound(Event55_0_AudioClip);

    TCameraFilter.Instance.Show_Distortion_Wave_Horizontal(3.0f);

    _ins.Display_Event_Text(55, 1, TGameData.Instance.Player_Name);
    while (_ins.Check_Disp_Text_End) {
      yield return null;
    }

    THelper.PlaySound(Talk_Menu_AudioClip);
    // Without item 30, the menu uses text 62. Answer 0 leaves the player where they are with no
    // flags set, and any other answer sends them back.
    if (TGameData.Instance.Get_Item_CC(30) > 0) {
      _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(61), TText_Datas.Instance.Get_Menu_Text(49));
      while (_ins.Wait_Talk_Menu) {
        yield return null;
      }
      if (_ins.Talk_Menu_Ans == 0) {
        //TSE.
        TCameraFilter.Instance.Show_Atmosphere_Snow_8bits(3.0f);
        THelper.PlaySound(Event55_1_AudioClip);

        _ins.Display_Event_Text(55, 3, TGameData.Instance.Player_Name);
        while (_ins.Wait_Text_Flag) {
          yield return null;
        }
        FEvent55_Flag = true;
        TGameData.Instance.Set_Events_Flag(55, 1);

        // Flag 56 is raised to -1 only from 0, so a later progress value of flag 56 is never
        // overwritten by re-entering.
        if (TGameData.Instance.Get_Events_Flag(56) == 0) {
          TGameData.Instance.Set_Events_Flag(56, -1);
        }
      } else {
        _ins.Display_Event_Text(55, 2, TGameData.Instance.Player_Name);
        while (_ins.Wait_Text_Flag) {
          yield return null;
        }
        // Same exit call as the no-item branch below, so declining always ends at the same
        // destination.
        OnRpg_MoveTo(0, 82, 2);
      }

    } else {
      _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(62), TText_Datas.Instance.Get_Menu_Text(49));
      while (_ins.Wait_Talk_Menu) {
        yield return null;
      }
      if (_ins.Talk_Menu_Ans != 0) {
        _ins.Display_Event_Text(55, 2, TGameData.Instance.Player_Name);
        while (_ins.Wait_Text_Flag) {
          yield return null;
        }
        OnRpg_MoveTo(0, 82, 2);
      }

    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }
  /// <summary>
  /// A fixed death sequence with no choice. Control is disabled and the control plane hidden before
  /// the FX and Die, and after one second the state moves to GameOver.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Event55_Exit() {

    //TSE.
    THelper.PlaySound(Event55_2_AudioClip);
    TCameraFilter.Instance.Show_FX_Hypno(2.0f);
    yield return new WaitForSeconds(0.25f);

    TPlayer.Instance.Control_Flag = false;
    TControl_Plane.Instance.Hiden();

    Disp_Map_FX(18, TPlayer.Instance.transform);
    yield return new WaitForSeconds(1.0f);

    //TSE.
    THelper.PlaySound(Poisoning_Die_AudioClip);
    TPlayer.Instance.Die();

    TControl_Plane.Instance.Hiden();
    Next(TGameState.GameOver, 1.0f);

  }
  /// <summary>
  /// Map 0 treasure box. On answer 0 the box's pointer and event object are hidden, one unit of
  /// arms 28 is added, and Get_Item28_Flag is set before the message names the weapon.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Arms28() {
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();

    _ins.Display_Info_Text(5, TGameData.Instance.Player_Name);
    while (_ins.Check_Disp_Text_End) {
      yield return null;
    }

    THelper.PlaySound(Talk_Menu_AudioClip);
    _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(51), TText_Datas.Instance.Get_Menu_Text(49));
    while (_ins.Wait_Talk_Menu) {
      yield return null;
    }
    // Declining leaves the box in place, so it can be searched again.
    if (_ins.Talk_Menu_Ans == 0) {
      //TSE.
      THelper.PlaySound(Open_Treasure_AudioClip);

      _ins.Hiden_Text();

      Disp_Map_FX(2, FMapEvent.transform);
      yield return new WaitForSeconds(0.25f);

      TSearch_Ptr.Instance.Hiden();
      FMapEvent.Hiden();

      yield return new WaitForSeconds(0.75f);

      TCameraFilter.Instance.Show_Atmosphere_Snow_8bits(1.0f);
      // 取得道具的音效.
      THelper.PlaySound(Get_Item28_AudioClip);
      // Add_Arms_CC adds one unit; it does not set the count, so repeated runs would stack.
      TGameData.Instance.Add_Arms_CC(28, 1);

      // 獲得道具之後要到蘆葦湖攻打水妖.安排水妖之戰鬥資訊.
      TGameData.Instance.Get_Item28_Flag = true;

      _ins.Display_Info_Text(7, TGameData.Instance.Player_Name, TText_Datas.Instance.Get_Arms_Name(28));
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }
    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }

  //D:單純迷宮.
  IEnumerator OnCoroutine_Disp_Item15_Maze() {
    // Maze junction. The player picks one of three ways, and FItem15_Maze_Data_ary maps the
    // current area id and choice to a destination id and facing for OnRpg_MoveTo(7, ...).
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();

    _ins.Display_Info_Text(28, TGameData.Instance.Player_Name);
    while (_ins.Check_Disp_Text_End) {
      yield return null;
    }

    THelper.PlaySound(Talk_Menu_AudioClip);

    // Only the middle label differs by area: text 65 for the listed area ids and text 67 for all
    // others. Texts 64 and 66 are shared.
    switch (FMapArea.Id) {
      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
      case 6:
      case 7:
      case 8:
      case 9:
      case 10:
      case 11:
      case 23:
      case 25:
      case 27:
      case 28:
      case 30:
      case 31:
      case 32:
      case 34:
        _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(64), TText_Datas.Instance.Get_Menu_Text(65), TText_Datas.Instance.Get_Menu_Text(66));
        while (_ins.Wait_Talk_Menu) {
          yield return null;
        }
        break;
      default:
        _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(64), TText_Datas.Instance.Get_Menu_Text(67), TText_Datas.Instance.Get_Menu_Text(66));
        while (_ins.Wait_Talk_Menu) {
          yield return null;
        }
        break;
    }

    // The row is the area id, and columns hold (destination, direction) pairs. Choice 1 reads
    // columns 2 and 3, choice 2 reads columns 4 and 5, and every other value reads columns 0 and
    // 1. For example, Menu3_Ans 2 in area 7 uses [7,4] and [7,5].
    int _tag_id = 2;
    int _rpg_dir = 0;
    // A three-entry menu reports through Menu3_Ans, not Talk_Menu_Ans.
    switch (_ins.Menu3_Ans) {
      case 1:
        _tag_id = FItem15_Maze_Data_ary[FMapArea.Id, 2];
        _rpg_dir = FItem15_Maze_Data_ary[FMapArea.Id, 3];
        break;
      case 2:
        _tag_id = FItem15_Maze_Data_ary[FMapArea.Id, 4];
        _rpg_dir = FItem15_Maze_Data_ary[FMapArea.Id, 5];
        break;
      default:
        _tag_id = FItem15_Maze_Data_ary[FMapArea.Id, 0];
        _rpg_dir = FItem15_Maze_Data_ary[FMapArea.Id, 1];
        break;
    }

    // A destination of 0 in the table is a fallback. Holding item 15 sends the player to 6,
    // otherwise to 19, both with direction 4.
    if (_tag_id == 0) {
      if (TGameData.Instance.Get_Item_CC(15) > 0) {
        _tag_id = 6;
        _rpg_dir = 4;
      } else {
        _tag_id = 19;
        _rpg_dir = 4;
      }
    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

    // The text plane is hidden before the move, so the coroutine ends with no dialogue open.
    OnRpg_MoveTo(7, _tag_id, _rpg_dir);
  }

  //D:擋在後方石頭無法動.
  IEnumerator OnCoroutine_Disp_Item16_Maze() {
    // An unconditional death with the same order as the other traps: FX and quake, then control
    // off, then Die and GameOver after one second.
    Disp_Map_FX(12, TPlayer.Instance.transform);
    TCameraFilter.Instance.Show_FX_EarthQuake(2.0f);
    yield return new WaitForSeconds(0.25f);

    TPlayer.Instance.Control_Flag = false;
    TControl_Plane.Instance.Hiden();

    yield return new WaitForSeconds(0.25f);


    //TSE.
    THelper.PlaySound(Poisoning_Die_AudioClip);
    TPlayer.Instance.Die();

    TControl_Plane.Instance.Hiden();
    Next(TGameState.GameOver, 1.0f);
  }

  /// <summary>
  /// Area 5 is the one safe case. If all eight switches were activated in order, the coroutine ends
  /// at once; every other case kills the player.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Item28_Well() {
    // Only a status of 1 counts, so a partial but correct order (status 0) is still fatal.
    if (FMapArea.Id == 5) {
      if (Check_Item28_Status() == 1) {
        yield break;
      }
    }

    // Only the FX number differs, 19 in area 5 and 12 elsewhere; the death sequence that follows
    // is the same.
    if (FMapArea.Id == 5) {
      Disp_Map_FX(19, TPlayer.Instance.transform);
    } else {
      Disp_Map_FX(12, TPlayer.Instance.transform);
    }
    TCameraFilter.Instance.Show_FX_EarthQuake(2.0f);
    yield return new WaitForSeconds(0.25f);

    TPlayer.Instance.Control_Flag = false;
    TControl_Plane.Instance.Hiden();

    yield return new WaitForSeconds(0.25f);


    //TSE.
    THelper.PlaySound(Poisoning_Die_AudioClip);
    TPlayer.Instance.Die();

    TControl_Plane.Instance.Hiden();
    Next(TGameState.GameOver, 1.0f);
  }
  /// <summary>
  /// Walks map event ids 1 to 8 and checks that the activated ones (Type 5) form an unbroken
  /// prefix. It returns 1 when all eight are activated, -1 when an activated id follows a lower id
  /// that is not activated, and 0 otherwise. For example, active {1,2} gives 0 and active {1,3}
  /// gives -1.
  /// </summary>
  int Check_Item28_Status() {
    int _i = 1;
    int _status = 0;
    for (int _id = 1; _id <= 8; _id++) {
      //D:地圖事件.
      TMapEvent _mapevent = null;
      // Linear search by Id over the whole list; the first event with a matching Id is used.
      for (int j = 0; j < TMapEvents.Instance.MapEvent_List.Count; j++) {
        _mapevent = TMapEvents.Instance.MapEvent_List[j];
        if (_mapevent.Id == _id) {
          break;
        }
        _mapevent = null;
      }

      // _i is the next id expected to be active. Once an active id skips past it, _i can never
      // equal a later _id, so -1 sticks.
      if (_mapevent.Type == 5) {
        if (_i == _id) {
          if (_i == 8) {
            _status = 1;
          } else {
            _i++;
          }
        } else {
          _status = -1;
        }
      }
    }
    return _status;
  }
  /// <summary>
  /// One switch of the eight-switch puzzle. Answer 0 activates it (Type 5), answer 1 deactivates it
  /// (Type 4), and any other answer leaves it alone; each Type change is followed by Init.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Item28() {
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();


    _ins.Display_Info_Text(29, TGameData.Instance.Player_Name, FMapEvent.Id.ToString());
    while (_ins.Check_Disp_Text_End) {
      yield return null;
    }

    THelper.PlaySound(Talk_Menu_AudioClip);

    _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(68), TText_Datas.Instance.Get_Menu_Text(69), TText_Datas.Instance.Get_Menu_Text(49));
    while (_ins.Wait_Talk_Menu) {
      yield return null;
    }
    _ins.Hiden_Text();
    TSearch_Ptr.Instance.Hiden();

    // The search pointer is hidden for every answer, before the branch.
    if (_ins.Talk_Menu_Ans == 0) {
      _ins.Hiden_Text();

      TCameraFilter.Instance.Show_Distortion_Wave_Horizontal(1.0f);

      Disp_Map_FX(2, FMapEvent.transform);
      yield return new WaitForSeconds(0.25f);

      FMapEvent.Type = 5;
      FMapEvent.Init();

      // The order check runs right after this switch is set to Type 5, so the switch just pressed
      // counts.
      int _s = Check_Item28_Status();

      // A wrong order resets all eight switches to Type 4 while text 30 is on screen. A status of
      // 0 or 1 keeps the progress.
      if (_s == -1) {
        yield return new WaitForSeconds(1.0f);

        _ins.Display_Info_Text(30, TGameData.Instance.Player_Name);

        TMapEvent _mapevent = null;
        for (int _i = 0; _i < TMapEvents.Instance.MapEvent_List.Count; _i++) {
          _mapevent = TMapEvents.Instance.MapEvent_List[_i];
          if ((_mapevent.Id >= 1) && (_mapevent.Id <= 8)) {
            _mapevent.Type = 4;
            _mapevent.Init();
          }
        }
        while (_ins.Wait_Text_Flag) {
          yield return null;
        }

      }

    } else if (_ins.Talk_Menu_Ans == 1) {
      FMapEvent.Type = 4;
      FMapEvent.Init();
    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();
  }
  /// <summary>
  /// Flag 31 at 1 allows raising the island on map 12. Otherwise only text 34 plays with an
  /// exclamation icon.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Item28_Lake() {
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();

    if (TGameData.Instance.Get_Events_Flag(31) == 1) {
      TPlayer.Instance.Actor_Info.Display_Question_Info();
      _ins.Display_Info_Text(35, TGameData.Instance.Player_Name);
      while (_ins.Check_Disp_Text_End) {
        yield return null;
      }

      THelper.PlaySound(Talk_Menu_AudioClip);
      _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(71), TText_Datas.Instance.Get_Menu_Text(49));
      while (_ins.Wait_Talk_Menu) {
        yield return null;
      }
      if (_ins.Talk_Menu_Ans == 0) {
        _ins.Hiden_Text();

        THelper.PlaySound(EarthQuake_AudioClip);
        TCameraFilter.Instance.Show_FX_EarthQuake(1.0f);

        TGameData.Instance.Map12_Lake_Flag = true;

        // Each row of Map12_Island_Tbl is an (x, y) cell. The flat index y * MAP_SIZE + x reads
        // Bin_Tbl for the new sprite number, so cell (3,2) uses Bin_Tbl[2 * MAP_SIZE + 3].
        int _cc = TMapCells.Instance.Map12_Island_Tbl.GetLength(0);
        int _idx = 0;
        for (int i = 0; i < _cc; i++) {
          int _x = TMapCells.Instance.Map12_Island_Tbl[i, 0];
          int _y = TMapCells.Instance.Map12_Island_Tbl[i, 1];
          _idx = _y * TMapCells.MAP_SIZE + _x;
          _idx = TMapCells.Instance.Bin_Tbl[_idx];
          TMapCells.Instance.MapCell_Tbl[_x, _y].GetComponent<TMapCell>().SprNo = _idx;
          // The collider is on only when the new sprite's entry in MapCell_Collider2D_ary is
          // nonzero; otherwise the tile becomes walkable.
          TMapCells.Instance.MapCell_Tbl[_x, _y].GetComponent<BoxCollider2D>().enabled = TMapCells.Instance.MapCell_Collider2D_ary[_idx] != 0;

          Disp_Map_FX(20, TMapCells.Instance.MapCell_Tbl[_x, _y].transform.position);

          // The pause comes after odd indices only, so cells appear in pairs: with six cells there
          // are three 0.2-second pauses.
          if ((i % 2) == 1) {
            yield return new WaitForSeconds(0.2f);
          }
        }

        THelper.PlaySound(FindGood_AudioClip);

        _ins.Display_Info_Text(36, TGameData.Instance.Player_Name);
        while (_ins.Wait_Text_Flag) {
          yield return null;
        }
      }


    } else {
      TPlayer.Instance.Actor_Info.Display_Exclamation_Info();
      _ins.Display_Info_Text(34, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }
    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }
  /// <summary>
  /// Every bridge cell is set to sprite 154 with its collider off, one cell per 0.1 seconds.
  /// Map38_Lake_Flag is written only after the last cell.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Map38_Lake() {

    FMapArea.Hiden();

    int[,] _ary = TMapCells.Instance.Map38_Bridge_Tbl;
    int _c1 = _ary.GetLength(0);

    for (int i = 0; i < _c1; i++) {
      int _x = _ary[i, 0];
      int _y = _ary[i, 1];
      TMapCells.Instance.MapCell_Tbl[_x, _y].GetComponent<TMapCell>().SprNo = 154;
      TMapCells.Instance.MapCell_Tbl[_x, _y].GetComponent<BoxCollider2D>().enabled = false;

      Disp_Map_FX(20, TMapCells.Instance.MapCell_Tbl[_x, _y].transform.position);
      yield return new WaitForSeconds(0.1f);
    }

    TGameData.Instance.Map38_Lake_Flag = true;

  }
  /// <summary>
  /// Another fixed death sequence, identical in order to the maze and well traps.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Map39_TaiChi() {
    Disp_Map_FX(12, TPlayer.Instance.transform);
    TCameraFilter.Instance.Show_FX_EarthQuake(2.0f);
    yield return new WaitForSeconds(0.25f);

    TPlayer.Instance.Control_Flag = false;
    TControl_Plane.Instance.Hiden();

    yield return new WaitForSeconds(0.25f);


    //TSE.
    THelper.PlaySound(Poisoning_Die_AudioClip);
    TPlayer.Instance.Die();

    TControl_Plane.Instance.Hiden();
    Next(TGameState.GameOver, 1.0f);
  }

  //D:Jump to 千里陷.
  IEnumerator OnCoroutine_Disp_Map42_Jump() {
    // Leaves for map 37 by jumping. The area is hidden first, texts 6, 7 and 8 of event 56 play,
    // and answer 0 (menu text 54) starts the jump; any other answer only closes the dialogue.
    TText_Plane _ins = TText_Plane.Instance;
    FMapArea.Hiden();

    TPlayer.Instance.Actor_Info.Display_Question_Info();

    int _eventno = 56;
    TPlayer.Instance.Actor_Info.Display_Question_Info();
    _ins.Display_Event_Text(_eventno, 6, TGameData.Instance.Player_Name);
    while (_ins.Wait_Text_Flag) {
      yield return null;
    }

    _ins.Display_Event_Text(_eventno, 7, TGameData.Instance.Player_Name);
    while (_ins.Wait_Text_Flag) {
      yield return null;
    }

    _ins.Display_Event_Text(_eventno, 8, TGameData.Instance.Player_Name);
    while (_ins.Check_Disp_Text_End) {
      yield return null;
    }

    THelper.PlaySound(Talk_Menu_AudioClip);
    _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(54), TText_Datas.Instance.Get_Menu_Text(55));
    while (_ins.Wait_Talk_Menu) {
      yield return null;
    }
    if (_ins.Talk_Menu_Ans == 0) {

      _ins.Display_Event_Text(_eventno, 9, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }


      _ins.Hiden_Text();
      TPlayer.Instance.Actor_Info.Hiden();

      THelper.PlaySound(Jump_AudioClip);
      TCameraFilter.Instance.Show_Blur_Radial_Fast_In();
      yield return new WaitForSeconds(1.0f);

      // MapNo must be set before Builder_Map, which builds the map for the current number.
      // Map_Data.Name shown later then belongs to map 37.
      TGameData.Instance.MapNo = 37;
      Builder_Map();

      Vector3 _vec1 = new Vector3(20.960f, 20.320f, 0);
      // The player starts 3.2 units above the landing point and drops onto it.
      Vector3 _vec0 = _vec1 + new Vector3(0, 3.1999998f, 0);
      TPlayer.Instance.Position = _vec0;

      PlayBgm(0.5f);
      // The argument is false here, since MapNo was just set to 37.
      TPlayer.Instance.Init(TGameData.Instance.MapNo == 0);
      TPlayer.Instance.RpgDir = 6;

      TCameraFilter.Instance.Show_Blur_Radial_Fast_Out();

      float _t0 = 0.5f;
      float _t1 = _t0;
      // This drop takes 0.5 seconds of fixed updates. _t1 counts down and the progress 1 - _t1/_t0
      // goes to 1; after 0.25 seconds it is 0.5 before easing. Clamping _t1 to 0 makes the exit
      // test exact and leaves the final Lerp on _vec1.
      while (true) {
        yield return new WaitForFixedUpdate();
        _t1 -= Time.fixedDeltaTime;
        if (_t1 < 0) {
          _t1 = 0.0f;
        }

        // easeOutSine makes the fall fast at first and slow as it lands.
        float _t = Mathfx.easeOutSine(0.0f, 1.0f, 1.0f - (_t1 / _t0));
        TPlayer.Instance.Position = Vector3.Lerp(_vec0, _vec1, _t);
        if (_t1 == 0.0f) {
          break;
        }
      }

      THelper.PlaySound(Jump1_AudioClip);
      TCameraFilter.Instance.Show_FX_EarthQuake(1.0f);
      yield return new WaitForSeconds(1.0f);

      // The name shown is read after the rebuild, so it is the new map's.
      TMapName.Instance.Show(Map_Data.Name);

      _ins.Display_Event_Text(_eventno, 10, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }

    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }
  /// <summary>
  /// Same jump as OnCoroutine_Disp_Map42_Jump, but it skips texts 6 and 7 and lands on map 36 at a
  /// different point. Changes to one sequence likely belong in both.
  /// </summary>
  IEnumerator OnCoroutine_Map37_38_40_41_Jump() {
    TText_Plane _ins = TText_Plane.Instance;
    FMapArea.Hiden();

    TPlayer.Instance.Actor_Info.Display_Question_Info();

    int _eventno = 56;


    _ins.Display_Event_Text(_eventno, 8, TGameData.Instance.Player_Name);
    while (_ins.Check_Disp_Text_End) {
      yield return null;
    }

    THelper.PlaySound(Talk_Menu_AudioClip);
    _ins.Display_Talk_Menu(0, TText_Datas.Instance.Get_Menu_Text(54), TText_Datas.Instance.Get_Menu_Text(55));
    while (_ins.Wait_Talk_Menu) {
      yield return null;
    }
    if (_ins.Talk_Menu_Ans == 0) {

      _ins.Display_Event_Text(_eventno, 9, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }

      _ins.Hiden_Text();
      TPlayer.Instance.Actor_Info.Hiden();

      THelper.PlaySound(Jump_AudioClip);

      TCameraFilter.Instance.Show_Blur_Radial_Fast_In();
      yield return new WaitForSeconds(1.0f);

      // Set before Builder_Map, for the same reason as in the map 42 jump.
      TGameData.Instance.MapNo = 36;
      Builder_Map();

      // Landing point for map 36; the start is again 3.2 units higher.
      Vector3 _vec1 = new Vector3(20.880f, 17.920f, 0);
      Vector3 _vec0 = _vec1 + new Vector3(0, 3.1999998f, 0);
      TPlayer.Instance.Position = _vec0;

      PlayBgm(0.5f);
      TPlayer.Instance.Init(TGameData.Instance.MapNo == 0);
      TPlayer.Instance.RpgDir = 6;

      TCameraFilter.Instance.Show_Blur_Radial_Fast_Out();

      float _t0 = 0.5f;
      float _t1 = _t0;
      // Same 0.5-second eased fall with clamping; see the map 42 jump.
      while (true) {
        yield return new WaitForFixedUpdate();
        _t1 -= Time.fixedDeltaTime;
        if (_t1 < 0) {
          _t1 = 0.0f;
        }

        float _t = Mathfx.easeOutSine(0.0f, 1.0f, 1.0f - (_t1 / _t0));
        TPlayer.Instance.Position = Vector3.Lerp(_vec0, _vec1, _t);
        if (_t1 == 0.0f) {
          break;
        }
      }

      THelper.PlaySound(Jump1_AudioClip);
      TCameraFilter.Instance.Show_FX_EarthQuake(1.0f);
      yield return new WaitForSeconds(1.0f);

      TMapName.Instance.Show(Map_Data.Name);

      _ins.Display_Event_Text(_eventno, 10, TGameData.Instance.Player_Name);
      while (_ins.Wait_Text_Flag) {
        yield return null;
      }
    }

    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();

  }
  /// <summary>
  /// The area is hidden before the walk so it does not trigger again. The player is sent to the
  /// area's own position with direction argument 4, and text 63 plays only after Wait_MoveTo_End
  /// clears.
  /// </summary>
  IEnumerator OnCoroutine_Disp_Map40() {
    FMapArea.Hiden();
    TText_Plane _ins = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();
    TPlayer.Instance.MoveTo_Position(FMapArea.transform.position, 4);
    while (TPlayer.Instance.Wait_MoveTo_End) {
      yield return null;
    }

    _ins.Display_Info_Text(63, TGameData.Instance.Player_Name);
    while (_ins.Wait_Text_Flag) {
      yield return null;
    }




    _ins.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();
  }
  #endregion

  ///////////////////////////////
  //D:等待戰鬥結束.
  private bool Wait_Combat_End() {
    // True while the fight has no result, so callers can poll it until Win_Status leaves 0.
    return TFights_Manger.Instance.Win_Status == 0;
  }

  /////////////////////////////////////
  #region --Events Manger--
  //D:劇情談論框:-!
  IEnumerator OnCoroutine_Disp_Event0() {

    TText_Plane _text_plane = TText_Plane.Instance;

    TPlayer.Instance.Actor_Info.Display_Talk_Info();

    _text_plane.Display_Event_Text(0, 0, TGameData.Instance.Player_Name);
    while (_text_plane.Wait_Text_Flag) {
      yield return null;
    }

    _text_plane.Display_Event_Text(0, 1, TGameData.Instance.Player_Name);
    while (_text_plane.Wait_Text_Flag) {
      yield return null;
    }

    _text_plane.Hiden(true);
    TPlayer.Instance.Actor_Info.Hiden();
  }
  #endregion
}
