/*
 * Runs one home pet during a home invasion. Start finds the pet's data from the number before the
 * first '_' in the GameObject name, derives its attack interval and move speed from CSV
 * parameters, and schedules FindTarget after 0.5 seconds. Update makes the pet attack and snaps it
 * to its grid cell only while an invasion is running, the round module is closed and the pet is
 * alive. The health bar is refreshed on every frame that is not timed out. Damage is subtracted
 * directly from entries in the shared MonsterList.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

public class PetAI : MonoBehaviour {

	/// <summary>
	/// Set to Fight when an attack lands and reset to none when no monster is within vision.
	/// </summary>
	private ActionState UnitState;//角色状态

	private int TargetIndex =-1;
	private Point Destination;//目标位置

	private Pet ThisPet;//宠物

	private IList<Point> route;//当前角色所掌握的行进路线
	private int routeIndex=0;//当前行进站点
	private bool IsCanGoToDestination;//攻击目标（建筑）是否在攻击范围之内
	private List<Point> obstaclePoints = new List<Point>();//地图障碍集合

	private float MoveST;  
	private float MoveSpeed =1f;
	private float AttST;
	private float AttSpeed =1f;
	private float LastFindWayTime;

	private List<Pet> HomePet;//家园中的宠物
	private List<MonsterInfo> MonsterList;//怪物列表

	private Transform DamageHintTrans;
	private Transform DamageListTrans;

	private HomeInvasionInfo homeInvasion;
	private bool IsDead=false;


	// Use this for initialization
	void Start () {
		DamageHintTrans = transform.Find("Damage");//宠物受击浮动伤害
		DamageListTrans = transform.Find("DamageList");//宠物受击浮动伤害存放的父物体
		HomePet = PlayerData.Me.GetHomePet();//家园中的宠物
		homeInvasion = PlayerData.Me.GethomeInvasion();
		MonsterList = PlayerData.Me.GetHomeInvasionMonster();//怪物列表

		ThisPet = HomePet[int.Parse(transform.name.Split('_')[0])];//宠物信息
		// Seconds between attacks, equal to para4 + para5 / attr14^para6. For example, with
		// para4=0.5, para5=2, attr14=4 and para6=1, the interval is 0.5 + 0.5 = 1 second.
		AttSpeed = CSV.game_para.Get(4).para+CSV.game_para.Get(5).para/Mathf.Pow(PetData.GetBaseAttrib(ThisPet.ID , 14) , CSV.game_para.Get(6).para);
		MoveSpeed = 40f / PetData.GetBaseAttrib(ThisPet.ID , 29)*CSV.game_para.Get(8).para;
		Invoke("FindTarget" , 0.5f);
	}

	//宠物向自动攻击范围内寻找目标
	private void FindTarget(){
		// A negative index means no target was found, and Destination keeps its old value.
		TargetIndex = AIModule.PetFindMonster(ThisPet , MonsterList);
		if(TargetIndex >=0){
			Destination = new Point(MonsterList[TargetIndex].x , MonsterList[TargetIndex].y);
			LastFindWayTime = Time.time;
		}
	}
	//按宠物的家园攻击方式寻找攻击目标
	private void FindAttTarget(){
		// Only attack types 2 and 3 are handled. Any other type does nothing here.
		CSV.pet_def tempPet = CSV.pet_def.Get(ThisPet.ID);
		if(tempPet.home_attack_type==2){//宠物在原地攻击最近距离的敌人
			FindAttTarget_1();
		}else if(tempPet.home_attack_type ==3){
			FindAttTarget_2();
		}
	}

	//向攻击范围内的最近的角色进行攻击
	private void FindAttTarget_1(){
		CSV.pet_def tempPet = CSV.pet_def.Get(ThisPet.ID);
		// A large starting value, so that the first live monster within home_attack_vision becomes
		// the candidate. Because the comparison is a strict <, ties keep the lower index.
		float maxDis =99999999f;//最大距离
		int tempIndex = -1;//缓存下标
		for(int i=0 ; i<MonsterList.Count ; i++){
			if(MonsterList[i].Hp >0){
				float dis = GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x , MonsterList[i].y) , new Vector2(ThisPet.x , ThisPet.y));
				if(dis <=tempPet.home_attack_vision && dis < maxDis){
					maxDis = dis;
					tempIndex = i;
				}
			}
		}
		if(tempIndex >=0){
			AttDamge(tempIndex);
		}else{
			// With no monster in range, the pet drops back to idle, clears its route and searches
			// again.
			UnitState = ActionState.none;
			if(route != null){
				route.Clear();
			}
			FindTarget();
		}
	}
	//向攻击范围内的角色进行攻击
	private void FindAttTarget_2(){
		CSV.pet_def tempPet = CSV.pet_def.Get(ThisPet.ID);
		List<int> tempList = new List<int> ();//缓存下标
		for(int i=0 ; i<MonsterList.Count ; i++){
			if(MonsterList[i].Hp >0){
				float dis = GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x , MonsterList[i].y) , new Vector2(ThisPet.x , ThisPet.y));
				if(dis <=tempPet.home_attack_vision){
					tempList.Add(i);
				}
			}
		}
		if(tempList.Count > 0){
			// Every live monster within vision takes a hit on the same tick.
			for(int a=0 ; a<tempList.Count ; a++){
				AttDamge(tempList[a]);
			}

		}else{
			UnitState = ActionState.none;
			if(route != null){
				route.Clear();
			}
			FindTarget();
		}
	}
	private void AttDamge(int AttTargetIndex){
		UnitState = ActionState.Fight;
		base.transform.Find("Image").GetComponent<InvasionActionAnimation>().SetActionState(FightState.Att , 1, null);
			
		string AttString = AIModule.PetAtt(ThisPet , MonsterList[AttTargetIndex]);
		// The attack string is expected to hold three '|'-separated key=value pairs: crit, avoid
		// and damage, in that order.
		bool IsCrit = bool.Parse(AttString.Split('|')[0].Split('=')[1]);
		bool IsAvoid = bool.Parse(AttString.Split('|')[1].Split('=')[1]);
		// Base damage is scaled by attribute 34 and then truncated, so 10 × 1.5 gives 15 and 10 ×
		// 1.25 gives 12. Hp is not clamped at zero.
		int Damage = (int)(int.Parse(AttString.Split('|')[2].Split('=')[1])*PetData.GetBaseAttrib(ThisPet.ID , 34));
		MonsterList[AttTargetIndex].Hp -=Damage;//宠物攻击怪物
		string DamageText = string.Empty ;
		// A crit that was also avoided gets description 547 appended. A plain crit shows the bare
		// number. A non-crit is formatted through description 1.
		if(IsCrit){
			if(IsAvoid){
				DamageText = ""+Damage+DescFormat.GetWorldStockDesc(547);
			}else{
				DamageText = ""+ Damage;	
			}
		}else{
			DamageText = string.Format(DescFormat.GetWorldStockDesc(1), Damage);
		}
		Transform tempTrans = AIModule.GetMonsterTrans(AttTargetIndex);//伤害转化的数字要发出的物体
		if(tempTrans!=null){
			tempTrans.GetComponent<MonsterAI>().DamageText(DamageText);
		}
	}

	private void Att(){
		// Attacks are throttled to one attempt every AttSpeed seconds. AttST is updated even when
		// no monster is hit.
		if(Time.time-AttST > (AttSpeed)){
			if(IsCanGoToDestination){//如果到达攻击范围内
				if(CSV.pet_def.Get(ThisPet.ID).home_attack_type == 2){//宠物原地攻击
					float dis = GetSceneInfo.GetDistance(new Vector2(ThisPet.x , ThisPet.y) , new Vector2(MonsterList[TargetIndex].x , MonsterList[TargetIndex].y));
					if(dis < PetData.GetBaseAttrib(ThisPet.ID , 35)){//判断宠物和怪物距离是否在宠物攻击范围之内
						AttDamge(TargetIndex);
					}else{
						FindTarget();
					}
				}else{//宠物向攻击范围内的目标攻击
					FindAttTarget();
				}
			}else{
				FindAttTarget();
			}
			AttST=Time.time;
		}
	}

	public void DamageText(string DamageHint){
		Vector3 tempPosition = new Vector3(-1f ,-1f);
		if(DamageListTrans.childCount>0){
			tempPosition = DamageListTrans.GetChild(DamageListTrans.childCount-1).localPosition;
		}
		Transform obj = (Transform)Instantiate(DamageHintTrans);
		obj.gameObject.SetActive(true);
		obj.SetParent(transform);
		obj.localScale=Vector2.one;
		obj.localPosition = transform.Find("Image").localPosition;
		obj.GetComponent<Text>().text = DamageHint;
		obj.localPosition = new Vector3(0 , 0);
	}
	//更新宠物血量
	private void UpdateHp(){
		// Multiplying by 1f avoids integer division: Hp 30 and MaxHp 120 give 0.25 instead of 0.
		transform.Find("Hp/Image").GetComponent<Image>().fillAmount = ThisPet.Hp*1f/ThisPet.MaxHp;//更新血量进度
		// IsDead makes sure Destroy is requested only once.
		if(ThisPet.Hp<=0 && !IsDead){
			Destroy(gameObject);
			IsDead = true;
		}
		if(homeInvasion.InvasionIsHappen){
			transform.Find("Hp").gameObject.SetActive(true);
		}else{
			transform.Find("Hp").gameObject.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
		// On timeout the method returns early, so the health bar is not updated either.
		if(TimeSchedule.Me.GetIsTimeOut()){return;}
		if(!HomePanel.Me.GetIsOpenRoundModule() && homeInvasion.InvasionIsHappen && ThisPet.Hp >0){//入侵发生时宠物进行攻击并更新位置
			Att();
			transform.localPosition = MapLatticeData.BoxToPosition(new Vector2(ThisPet.x , ThisPet.y));
		}
		UpdateHp();//更新宠物的血量值
	}
}
