using UnityEngine;
using WelroTro;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using UnityEngine.UI;
using LitJson;

public class Loststart : MonoBehaviour {
	/// <summary>
	/// 新的Lose界面
	/// </summary>
	public float time_time;
	//设置再来一局按钮的时间
	public int number=10;
	public Image image;
	public BattleFail battlefail;
	public bool _yesorno=false; 
	public bool _ShopButton=true;
	public Image Shopimage;
	public Text cishu;
	public Sprite ShopImagesprite;
	public Sprite ShopImagesprite1;
	/// <summary>
	/// Shows image 10 immediately and steps number to 9, so Update only has to show 9 down to 0.
	/// </summary>
	void Start () {
		time_time = 0f;
		image.sprite=Resources.Load<Sprite>("UI/Image/Battlestart/"+number);
		image.SetNativeSize();
		number--;
		LinesDefine.GameState = GameState.Net_Game;
		Free();
	}
	public void Free(){
		if(PlayerInfo.instance.playerData.fiveStepNum>0){
			Shopimage.sprite=ShopImagesprite;
		}else{
			Shopimage.sprite=ShopImagesprite1;
		}
	}
	// Update is called once per frame
	void Update () {
		// While the shop panel or a purchase is pending, the countdown is frozen.
		if(_yesorno){return;}
		if(number>-1){
			//时间为秒
			time_time+=Time.deltaTime;
			//更换一次时间
			if(time_time>1.0f){
				time_time=0f; 
				image.sprite=Resources.Load<Sprite>("UI/Image/Battlestart/"+number);
				image.transform.localPosition=new Vector3(200f,20f,0f);
				image.SetNativeSize();
				number--;
			}
		}else{
			// Once number reaches -1 the fail board is asked for once; the countdown stays frozen.
			_yesorno=true;
			BlockManager.GetBlockManager().battleLogic.ShowLosePreject();
		}
	}
	/// <summary>
	///显示LOSE界面
	/// </summary>
	public void ClickShowFailUI()
	{
		BlockManager.GetBlockManager().battleLogic.ShowLosePreject();
	}

	//免费的5补方式
	public void Shopfive()
	{
		// A free continue is spent from fiveStepNum and gives the five moves.
		if(PlayerInfo.instance.playerData.fiveStepNum>0){
			PlayerInfo.instance.playerData.fiveStepNum--;
			ShopFiveOk();
			return;
		}else if(PlayerInfo.instance.playerData.playerDiamonds<20){
			VipShopMain.OpenShopPanel("PlayerInfoUICanvas",ShopType.Type_Diamond,FiveShop1,PropData.PropID.ID_None);
			_yesorno=true;
		}
		else{
			BuyPhPShopFive(ADDDDD);
		}
	}
	/// <summary>
	/// Called when the shop panel closes: resumes the countdown and buys only if at least 20
	/// diamonds are held.
	/// </summary>
	public void FiveShop1(){
		_yesorno=false;
		_ShopButton=true;
			if(PlayerInfo.instance.playerData.playerDiamonds<20){
			return;
			}
			else{BuyPhPShopFive(ADDDDD);};
	}
	public void ADDDDD(bool fa){
	}

	public void ShopFiveOk()
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_BuyFive_Yes");
		// Rearms the full ten-second countdown for the next loss.
		number=10;
		image.sprite=Resources.Load<Sprite>("UI/Image/Battlestart/"+number);
		image.transform.localPosition=new Vector3(200f,20f,0f);
		image.SetNativeSize();
		ShopFive();
		_yesorno=false;
		Close();
		NetLoading.GetInstance().EndLoading();
	}
	private void ShopFive()
	{
		BlockManager.GetBlockManager().PlayerEventEnable = true;
		BlockManager.GetBlockManager().battleLogic.blockManager.PlayerEventEnable_UI = true;
		// Grants exactly five moves, restarting the round count.
		BlockManager.GetBlockManager().battleLogic.levelMoves = 5;
		BlockManager.GetBlockManager().battleLogic.blockManager.roundIndex = 0;
		BlockManager.GetBlockManager().battleLogic.ResetLeaveStepText();
	}
	
	public void BuyPhPShopFive(CommandDelegateGameCallBack gameEventCallBack) {
		// _ShopButton blocks a second request while one is in flight; Close or a failed request
		// sets it back.
		if(_ShopButton)
		{_ShopButton=false;
		NetLoading.GetInstance().ShowLoading();
		HttpFormData formData = new HttpFormData();
		formData.AddField("playerID",PlayerInfo.instance.playerData.playerID);
		HttpCommandByPhp command = new HttpCommandByPhp();
		command.HttpCommandByPHP(BuyShopFiveOnClickOver, gameEventCallBack, "PlayerAction/fiveStep/", formData, null);
		}else{return;}
	}
	public void BuyShopFiveOnClickOver(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack) {
		if (isSuccess) {
			JsonData json = JsonMapper.ToObject(result);
			int status =(int)json["status"];
			// Status 1 is the only success; the 20 diamonds are taken locally only after the
			// server confirms.
			if(status == 1)
			{
				ShopFiveOk();
				
				PlayerInfo.instance.playerData.addPlayerDiamonds(-20);
			}else{
				BlockManager.GetBlockManager().battleLogic.ShowLosePreject();
			}
		}else{
			// A failed request ends the loading overlay and lets the player buy again.
			NetLoading.GetInstance().EndLoading();
			_ShopButton=true;
		}
		
		// The caller's callback runs whether the request succeeded or not.
		if (gameEventCallBack != null) {
			gameEventCallBack(isSuccess);
		}
	}
	//关闭该界面
	public void Close(){
		_ShopButton=true;
		this.gameObject.SetActive(false);
	}
}
