/*
 * Reads scene names and descriptions from the instance table, measures distances between map
 * points, and resolves a scene ID to the map position used for flying there. Positive IDs are real
 * instances. Negative IDs are clue and puzzle spots, each mapped to a fixed row, or a row computed
 * from the ID, in its own config table.
 */
using UnityEngine;
/// <summary>
/// 用于获取场景界面建筑物的坐标
/// </summary>
public class GetSceneInfo : MonoBehaviour {
	
	///获得场景的名称
	public static string GetSceneName (int SceneID){
		CSV.instance_def temp =CSV.instance_def.Get(SceneID);
		return DescFormat.GetDesc(temp.instance_name);
	}

	///获得场景的描述
	public static string GetSceneDesc (int SceneID){
		CSV.instance_def temp =CSV.instance_def.Get(SceneID);
		return DescFormat.GetDesc(temp.instance_desc);
	}

	///获取两点之间的距离
	public static float GetDistance (Vector2 StartPosition, Vector2 DestinationPosition){
		// Plain Euclidean distance; the Abs calls do not change the squares. E.g. (0,0) to (3,4)
		// gives sqrt(9+16) = 5.
		return Mathf.Sqrt( Mathf.Abs(StartPosition.x-DestinationPosition.x) * Mathf.Abs(StartPosition.x-DestinationPosition.x) + Mathf.Abs(StartPosition.y-DestinationPosition.y) * Mathf.Abs(StartPosition.y-DestinationPosition.y));
	}
	
	///根据场景ID返回场景的坐标偏移值(飞行用)
	public static Vector2 GetPosition(int ScenceID){
		if (ScenceID > 0) {
			CSV.instance_def temp =CSV.instance_def.Get(ScenceID);
			// An unknown instance ID stops the hero's movement and returns the origin.
			if (temp == null) {
				PlayerData.Me.GetHero().MoveState.IsMoving = false;
				return Vector2.zero;
			}
			return new Vector2 (temp.coordinate_x, temp.coordinate_y);
		} else if (ScenceID == -1) {//产生线索：杏林图样谜题
			CSV.riddle_pattern_def temp =CSV.riddle_pattern_def.Get(1);
			return new Vector2 (temp.pattern_ratio_x, temp.pattern_ratio_y);
		} else if (ScenceID == -2) {//产生线索：原初信使血"神明的见证"
			CSV.riddle_pattern_def temp =CSV.riddle_pattern_def.Get(1);
			return new Vector2 (temp.red_1_ratio_x, temp.red_1_ratio_y);
		} else if (ScenceID == -3) {//产生线索：原初信使血"神明的旨意"
			CSV.riddle_pattern_def temp =CSV.riddle_pattern_def.Get(1);
			return new Vector2 (temp.red_2_ratio_x, temp.red_2_ratio_y);
		} else if (ScenceID == -4) {//产生线索：密码门"数字操作器"
			CSV.digital_operator_def temp =CSV.digital_operator_def.Get(1);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID == -5) {//产生线索：密码门后拼图门"滑轮"
			CSV.bridge_def temp =CSV.bridge_def.Get(1);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID <= -6 && ScenceID >= -9) {//产生线索：I II III IV段奇数名称
			// IDs -6 to -9 map to rows 1 to 4; e.g. -7 gives -(-7+5) = row 2.
			CSV.toraton_def temp =CSV.toraton_def.Get(-(ScenceID+5));
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID == -10) {//产生线索：密码门解锁"神谕祭坛"
			CSV.altar_def temp =CSV.altar_def.Get(1);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID == -11) {//产生线索：逃生计划1号"白塔残片"
			CSV.system_chapter2_def temp =CSV.system_chapter2_def.Get(5);
			return new Vector2 (temp.position_x, temp.position_y);
		} else if (ScenceID == -12) {//产生线索：逃生计划2号"白塔残片"
			CSV.system_chapter2_def temp =CSV.system_chapter2_def.Get(4);
			return new Vector2 (temp.position_x, temp.position_y);
		} else if (ScenceID == -13) {//产生线索：任务"地质报告"
			CSV.password_door temp =CSV.password_door.Get(1);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID == -14) {//产生线索：解密"高坡净化器"
			CSV.purge_device temp =CSV.purge_device.Get(1);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID <= -15 && ScenceID >= -18) {//产生线索：摩尔斐斯加密卡 上下左右 的拼图
			CSV.moire_def temp =CSV.moire_def.Get(1);
			// IDs -15 to -18 pick array entries 0 to 3 from a single row; e.g. -16 gives -(-16+15)
			// = index 1.
			return new Vector2 (temp.riddle_res_x_radio[-(ScenceID+15)], temp.riddle_res_y_radio[-(ScenceID+15)]);
		} else if (ScenceID == -19) {//产生线索：九宫格 数字拼图
			CSV.nine_cells_sudoku temp =CSV.nine_cells_sudoku.Get(1);
			return new Vector2 (temp.riddle_res_x_radio, temp.riddle_res_y_radio);
		} else if (ScenceID <= -20 && ScenceID >= -22) {//产生线索："坠损的卡车""未知升降台""风力发生器室内电路板"
			// IDs -20 to -22 map to rows 1 to 3; e.g. -21 gives 21-19 = row 2.
			CSV.system_chapter2_def temp =CSV.system_chapter2_def.Get(-ScenceID-19);
			return new Vector2 (temp.position_x, temp.position_y);
		} else if (ScenceID <= -23 && ScenceID >= -28) {//产生线索：土地信息数据
			// IDs -23 to -28 map to land rows 2 to 7; e.g. -23 gives 23-21 = row 2.
			CSV.land temp =CSV.land.Get(-ScenceID-21);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else if (ScenceID == -29) {//产生线索：工作台密码
			CSV.work_desk_radio_def temp =CSV.work_desk_radio_def.Get(1);
			return new Vector2 (temp.x_radio, temp.y_radio);
		} else {	// 监狱 风暴之门 灵魂之眼
			// Every other ID, including 0 and anything -30 or below, looks up the monster riddle
			// table by the negated ID; e.g. -31 reads row 31.
			CSV.monster_riddle_def temp =CSV.monster_riddle_def.Get(-ScenceID);
			if(temp != null){
				return  new Vector2 (temp.instance_position_x, temp.instance_position_y);
			}else{//目前谜题没有的关卡
				// With no riddle row, the hero's current position is returned, parsed from its
				// stored strings, so the target equals where the hero already is.
				return new Vector2 (float.Parse( PlayerData.Me.GetHero().MoveState.Position_x), float.Parse( PlayerData.Me.GetHero().MoveState.Position_y));
			}
		}
	}

}
