/*
 * Runs the shop screen: it lays out and fills the black-market, seed and item rows, and turns slot
 * clicks into purchases. Awake sizes the scroll content, Start fills the seed and item rows once
 * from static config tables, and each OnEnable rebuilds the black-market row from Game_Data. A
 * purchase goes slot click, then confirm popup, then numbered server request, then response
 * handler, which deducts the price locally, updates stock and refreshes the UI.
 * Define.has_call_back is the shared gate: each request sets it false and starts the timeout
 * timer, its handler sets it true and stops the timer, and most click handlers return early while
 * it is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop_menu_manager : MonoBehaviour {
	/// <summary>
	/// Viewport whose ScrollRect the tutorial steps turn off and on, and whose height the grid
	/// position math uses.
	/// </summary>
	public RectTransform mask_rect;
	public RectTransform grid_rect;
	/// <summary>
	/// Scroll hint that is shown on every scroll change and hidden once the grid reaches its lower
	/// limit.
	/// </summary>
	public GameObject arrow;
	public Sprite diamon_icon;
	public Sprite gold_icon;
	/// <summary>
	/// Hidden in Awake and shown only after a seed purchase returns a result id.
	/// </summary>
	public HarvestAnim_manager harvestAnim;
	/// <summary>
	/// Holds the black-market slots, the countdown label and the two reset buttons that
	/// init_blackmarket and Update switch between.
	/// </summary>
	public shop_contaner_item black_market_contaner;
	public shop_contaner_item seed_contaner;
	public shop_contaner_item item1_contaner;
	public shop_contaner_item item2_contaner;
	
	/// <summary>
	/// Resized in Awake depending on whether the second item row is shown.
	/// </summary>
	public RectTransform container_rect;


	private List<GameObject> itemList = new List<GameObject> ();
	private GameObject shop_element;
	/// <summary>
	/// True once the black-market refresh time has passed; only nomal_reset_click reads it, and
	/// Update sets it every frame.
	/// </summary>
	private bool can_reset_blackmarket;
	/// <summary>
	/// Item ids for the first item row in slot order; init_items_with_count reads exactly six
	/// entries, and a -1 entry leaves that slot hidden.
	/// </summary>
	private static int[] item1_id_vec = new int[]{2,3,4,6,16,19};
	/// <summary>
	/// Item ids for the second item row, read the same way; the row is only visible when
	/// Define.has_exp_shop is set.
	/// </summary>
	private static int[] item2_id_vec = new int[]{14,10,20,21,22,23};

	/// <summary>
	/// Each selected id is stored on slot click and read again by the request and its response
	/// handler, so it must not change while a request is pending.
	/// </summary>
	private int select_bm_item_id;
	private int select_seed_id;
	private int select_item_id;
	private string zaldevex_order_id = string.Empty;
	public Diamond_purchase diamond_purchase;

	void Awake(){
		harvestAnim.gameObject.SetActive(false);
		// Both layouts keep the same top edge under a centred pivot: -940 + 2396/2 = 258 and -700
		// + 1916/2 = 258, so the extra row adds 480 units below.
		if(Define.has_exp_shop){
			item2_contaner.gameObject.SetActive(true);
			container_rect.sizeDelta = new Vector2(416,2396);
			container_rect.localPosition = new Vector3(0,-940,0);
		}else{
			item2_contaner.gameObject.SetActive(false);
			container_rect.sizeDelta = new Vector2(416,1916);
			container_rect.localPosition = new Vector3(0,-700,0);
		}
	}

	// Use this for initialization
	void Start () {
		// Seed and item rows depend only on config tables and are filled once; the black market
		// depends on server data and is rebuilt in OnEnable and after each black-market response.
		init_seed_contaner();
		init_item_contaner();
		refresh_diamond();
	}
	
	/// <summary>
	/// Rebuilds every black-market slot from Game_Data.shop_blackmarket_data, showing price,
	/// discount, icon, name and description, and sets the countdown and which reset button is
	/// visible.
	/// </summary>
	private void init_blackmarket(){
		TimeSpan zero_diff =  (Game_Data.FreashSundryShopTime-DateTime.Now);
		black_market_contaner.timeLable.gameObject.SetActive(true);
		// Once the refresh time has passed, the free reset button replaces the diamond reset
		// button and the countdown reads zero.
		if(zero_diff<=TimeSpan.Zero){
			black_market_contaner.resetBtnObj.SetActive(true);
			black_market_contaner.zuanshiRestObj.SetActive(false);
			can_reset_blackmarket = true;
			black_market_contaner.timeLable.text = "00:00:00";
		}else{
			black_market_contaner.resetBtnObj.SetActive(false);
			black_market_contaner.zuanshiRestObj.SetActive(true);
			can_reset_blackmarket = false;
			// Subtracting two DateTime values gives ticks, so the string carries fractions, for
			// example "01:02:03.4567890"; the first eight characters are the hh:mm:ss part.
			black_market_contaner.timeLable.text = zero_diff.ToString().Substring(0,8);
		}
		// Slots are filled in the dictionary's enumeration order, so item_list needs at least as
		// many slots as there are black-market entries.
		int i = 0;
		foreach(BlackMarketData sdata in Game_Data.shop_blackmarket_data.Values){
			shopitem item = black_market_contaner.item_list[i];
			item.id = sdata.Id;
			// Type 1 prices against the material table, type 2 against the totem table and type 3
			// against the fish table; any other type leaves the slot's old content but still
			// rewires its click.
			switch(sdata.type){
			case 1:{
				int id = sdata.subtype;
				
				string cost_str = Base_Data.material[id].price;
				// Config prices are "gold|diamond" strings; buyType 1 reads the gold half and any
				// other value reads the diamond half.
				string[] price = cost_str.Split('|');
				int cost =0;
				int base_cost = 0;
				if(sdata.buyType == 1){

					base_cost = Int32.Parse(price[0]);
					// The price rises with purchases: base 200, currentBuyCount 2 and increase 10
					// give rate 1.2 and 240; a discount of 0.8 then gives a cost of 192.
					float price_rate = 1+(sdata.currentBuyCount)*(Base_Data.blackmarketData[sdata.Id].increase)*0.01f;
					base_cost = Mathf.RoundToInt(base_cost*price_rate);
					cost = Mathf.RoundToInt(base_cost*sdata.discount);
					item.costImg.sprite = gold_icon;
				}else{
					base_cost = Int32.Parse(price[1]);
					float price_rate = 1+(sdata.currentBuyCount)*(Base_Data.blackmarketData[sdata.Id].increase)*0.01f;
					base_cost = Mathf.RoundToInt(base_cost*price_rate);
					cost = Mathf.RoundToInt(base_cost*sdata.discount);
					item.costImg.sprite =diamon_icon;
				}
				// With a discount, the plain cost label is hidden and the discount panel shows the
				// percent off, round((1 - 0.8) * 100) = 20%, with the old and new prices.
				if(sdata.discount<1){
					item.cost.gameObject.SetActive(false);
					item.DisCountObj.SetActive(true);
					item.offcountText.text = Mathf.RoundToInt((1-sdata.discount)*100)+"%";
					item.basecostText.text = Common.convert_int_to_string(base_cost);
					item.offcostText.text = Common.convert_int_to_string(cost);
				}else{
					// Without a discount only the plain cost label shows; its text is set a few
					// lines below for both cases.
					item.cost.gameObject.SetActive(true);
					item.DisCountObj.SetActive(false);
				}
				item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL,Base_Data.material[id].icon_index);
				item.name.text = Language_manager.get_value(Define.string_type.Item , "name_"+Base_Data.material[id].name_key);
				item.cost.text = Common.convert_int_to_string(cost);
				item.costtype = sdata.buyType;
				// cost_count and costtype are what the confirm popup displays, so they must match
				// what BuySundryItemCallback later deducts.
				item.cost_count = cost;
				item.des_info = Language_manager.get_value(Define.string_type.Item , "des_"+Base_Data.material[id].name_key);
				break;
			}
			case 2:{
				int id = sdata.subtype;
				string cost_str = Base_Data.totem[id].price;
				string[] price = cost_str.Split('|');
				int cost =0;
				int base_cost = 0;
				if(sdata.buyType == 1){
					base_cost = Int32.Parse(price[0]);
                    Common.log("黑市base_cost"+base_cost+"/"+sdata.currentBuyCount+"折扣"+sdata.discount+"类型"+id);
					float price_rate = 1+(sdata.currentBuyCount)*(Base_Data.blackmarketData[sdata.Id].increase)*0.01f;
					base_cost = Mathf.RoundToInt(base_cost*price_rate);
					cost = Mathf.RoundToInt(base_cost*sdata.discount);
					item.costImg.sprite = gold_icon;
				}else{
					base_cost = Int32.Parse(price[1]);
					float price_rate = 1+(sdata.currentBuyCount)*(Base_Data.blackmarketData[sdata.Id].increase)*0.01f;
					base_cost = Mathf.RoundToInt(base_cost*price_rate);
					cost = Mathf.RoundToInt(base_cost*sdata.discount);
					item.costImg.sprite =diamon_icon;
				}
				if(sdata.discount<1){
					item.cost.gameObject.SetActive(false);
					item.DisCountObj.SetActive(true);
					item.offcountText.text = Mathf.RoundToInt((1-sdata.discount)*100)+"%";
					item.basecostText.text = Common.convert_int_to_string(base_cost);
					item.offcostText.text = Common.convert_int_to_string(cost);
				}else{
					item.cost.gameObject.SetActive(true);
					item.DisCountObj.SetActive(false);
				}
				item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM,Base_Data.totem[id].icon_index);
				item.name.text = Language_manager.get_value(Define.string_type.Item , "name_"+Base_Data.totem[id].name_key);
				item.cost.text = Common.convert_int_to_string(cost);
				item.costtype = sdata.buyType;
				item.cost_count = cost;
				item.des_info = Language_manager.get_value(Define.string_type.Item , "des_"+Base_Data.totem[id].name_key);
				// Up to three bonus descriptions are appended to the totem description, each
				// filled with its bonus value; entries past the third are ignored.
				Totem_Data data = Base_Data.totem[id];
                for (int j = 0; j < 3; j++)
                {
                    if(j < data.bouns.Count)
                    {
                        Totem_Bouns b = data.bouns[j];
                        item.des_info += Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Item, ("common_bouns_des_" + b.bouns_type), b.value.ToString());
                    }
                }
                // The closing punctuation is appended after the bonuses, so it is added even when
                // the totem has none.
                item.des_info += Language_manager.get_value(Define.string_type.Ui, "punctuation_dot");
                break;
			}
			case 3:{
				int id = sdata.subtype;
				string cost_str = Base_Data.fish[id].price;
				string[] price = cost_str.Split('|');
				int cost =0;
				int base_cost = 0;
				if(sdata.buyType == 1){
					base_cost = Int32.Parse(price[0]);
					float price_rate = 1+(sdata.currentBuyCount)*(Base_Data.blackmarketData[sdata.Id].increase)*0.01f;
					base_cost = Mathf.RoundToInt(base_cost*price_rate);
					cost = Mathf.RoundToInt(base_cost*sdata.discount);
					item.costImg.sprite = gold_icon;
				}else{
					base_cost = Int32.Parse(price[1]);
					float price_rate = 1+(sdata.currentBuyCount)*(Base_Data.blackmarketData[sdata.Id].increase)*0.01f;
					base_cost = Mathf.RoundToInt(base_cost*price_rate);
					cost = Mathf.RoundToInt(base_cost*sdata.discount);
					item.costImg.sprite =diamon_icon;
				}
				if(sdata.discount<1){
					item.cost.gameObject.SetActive(false);
					item.DisCountObj.SetActive(true);
					item.offcountText.text = Mathf.RoundToInt((1-sdata.discount)*100)+"%";
					item.basecostText.text = Common.convert_int_to_string(base_cost);
					item.offcostText.text = Common.convert_int_to_string(cost);
				}else{
					item.cost.gameObject.SetActive(true);
					item.DisCountObj.SetActive(false);
				}
				item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH,Base_Data.fish[id].icon_index);
				// Fish names and descriptions come from the Ui string table, not the Item table
				// used for the other two types.
				item.name.text = Language_manager.get_value(Define.string_type.Ui , "name_"+Base_Data.fish[id].name_key);
				item.cost.text = Common.convert_int_to_string(cost);
				item.costtype = sdata.buyType;
				item.cost_count = cost;
				item.des_info = Language_manager.get_value(Define.string_type.Ui , "des_"+Base_Data.fish[id].name_key);
				break;
			}
			}
			// Clearing and then assigning leaves only this handler on the slot, even though the
			// row is rebuilt on every OnEnable and after each purchase.
			MyButton.Get (item.gameObject).onClick = null;
			MyButton.Get (item.gameObject).onClick = black_market_item_click;
			Common.setButtonEventListener(item.gameObject);
			i++;
		}
	}

	/// <summary>
	/// Fills the seed row from confirmed-shop config entries with Id 501 and above, in enumeration
	/// order, after hiding all six slots; the slot count must cover those entries.
	/// </summary>
	private void init_seed_contaner(){
		int i = 0;
		for(int j=0;j<6;j++){
			seed_contaner.item_list[j].gameObject.SetActive(false);
		}
		foreach(ConfirmedShop_Data item in Base_Data.confirmedshopData.Values){
			// Entries below 501 do not appear in this row and do not use up a slot index.
			if(item.Id<501){
				continue;
			}
			shopitem shop_item = seed_contaner.item_list[i];
			shop_item.gameObject.SetActive(true);
			shop_item.id = item.Id;
			string cost_str = Base_Data.plant[item.Id].sprice;
			string[] price = cost_str.Split('|');
			// A non-zero gold price is used first; for "0|5" the seed is sold for 5 diamonds with
			// costtype 2.
			int cost = Int32.Parse(price[0]);
			if(cost!=0){
				
				shop_item.costImg.sprite = gold_icon;
				shop_item.costtype = 1;
			}else{
				cost = Int32.Parse(price[1]);
				shop_item.costImg.sprite =diamon_icon;
				shop_item.costtype = 2;
			}
			string name_key = "name_"+Base_Data.plant[item.Id].name_key;
			string name = Language_manager.get_value(Define.string_type.Item , name_key);
			shop_item.name.text = name;
			shop_item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM,Base_Data.plant[item.Id].icon_index);

			shop_item.cost.text = Common.convert_int_to_string(cost);
			shop_item.cost_count = cost;
			shop_item.des_info = Language_manager.get_value(Define.string_type.Item , "des_"+Base_Data.plant[item.Id].name_key);
			MyButton.Get (shop_item.gameObject).onClick = null;
			MyButton.Get (shop_item.gameObject).onClick = seed_item_click;
			Common.setButtonEventListener(shop_item.gameObject);
			i++;
		}
		// For the listed channel types, slot 5 is overwritten with a real-money entry for item 502
		// priced at 1 and wired to WidePay, replacing whatever the loop put there.
		if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN){
			seed_contaner.item_list[5].gameObject.SetActive(true);
			shopitem shop_item = seed_contaner.item_list[5];
			shop_item.name.text = "陈年种子";
			shop_item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM,Base_Data.item[502].icon_index);
			shop_item.costImg.sprite = Preload.getInstance().money_icon[Define.money_icon_index];
			shop_item.cost.text = Common.convert_int_to_string(1);
			shop_item.cost_count = 1;
			shop_item.des_info = "测试";
			MyButton.Get (shop_item.gameObject).onClick = null;
			MyButton.Get (shop_item.gameObject).onClick = WidePay;
			Common.setButtonEventListener(shop_item.gameObject);
		}
	}

	/// <summary>
	/// Starts the real-money purchase; it closes the gate, blocks input and shows the timeout mask,
	/// and registers both callbacks before purchase(13) so either outcome reopens the gate.
	/// </summary>
	private void WidePay(GameObject go){
		if(!Define.has_call_back){
			return;
		}
		Define.has_call_back = false;
		Define.is_purchasing = true;
		Define.UI_Root_mngr.blocker_on();
		TimeOutManager.getInstance().show_mask();
		Zaldevex_manager.Ins().purchase_fails_call_back = new Zaldevex_Purchase.PurchaseFailCallBack(apply_fails);
		Zaldevex_manager.Ins().purchase_call_back = new Zaldevex_Purchase.PurchaseCallBack(zaldevex_pay_callback);
		Zaldevex_manager.Ins().purchase(13);
	}
	
	/// <summary>
	/// Failure path: shows a tip and undoes every flag, blocker and timer that WidePay set.
	/// </summary>
	void apply_fails(){
		Common.tip(Language_manager.get_value(Define.string_type.Ui , "tip_purchase_fails"));
		Define.has_call_back = true;
		Define.is_purchasing = false;
		Define.UI_Root_mngr.blocker_off();
		TimeOutManager.getInstance().stop_timer();
	}
		
	/// <summary>
	/// Success path: grants one item 502 directly in Game_Data, with no server round trip in this
	/// class, then reopens the gate.
	/// </summary>
	void zaldevex_pay_callback(string _orderInfo){
		Define.UI_Root_mngr.blocker_off();
		Define.is_purchasing = false;
		TimeOutManager.getInstance().stop_timer();
		string mess = Language_manager.get_value(Define.string_type.Tip , "shop_buy_succ");
		Common.tip(mess);
		Game_Data.add_new_item(502,1);
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	/// <summary>
	/// Hides all twelve slots of both item rows and then shows the ones listed in the two id
	/// arrays, each with its pack size.
	/// </summary>
	private void init_item_contaner(){
		for(int i=0;i<6;i++){
			item1_contaner.item_list[i].gameObject.SetActive(false);
			item2_contaner.item_list[i].gameObject.SetActive(false);
		}
		init_items_with_count(item1_contaner,item1_id_vec);
		init_items_with_count(item2_contaner,item2_id_vec);
	}


	/// <summary>
	/// Shows the confirm popup using the values cached on the slot; only confirming sends a
	/// request.
	/// </summary>
	void black_market_item_click(GameObject go){
		if(!Define.has_call_back){return;}
		shopitem item = go.GetComponent<shopitem>();
		select_bm_item_id = item.id;
		Shop_popomenu_manager shop_popmenu = Define.UI_Root_mngr.open_popmenu_and_get_manager<Shop_popomenu_manager>(Define.UI_popmenu.shangcheng_popmenu);
		shop_popmenu.init(item.name.text , item.itemImg.sprite , item.des_info, item.costImg.sprite,item.costtype,item.cost_count);
		shop_popmenu.sure_callback = null;
		shop_popmenu.sure_callback = apply_buy_blackmarket_item;
        Common.log("黑市"+item.id);
	}

	/// <summary>
	/// Sends request 1038 with the selected black-market id; BuySundryItemCallback handles the
	/// response.
	/// </summary>
	void apply_buy_blackmarket_item(){
		if(!Define.has_call_back){return;}
		ActionParam prama = new ActionParam();
		prama ["ID"] = select_bm_item_id;
		
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
		
		Net.Instance.Send(1038, BuySundryItemCallback,prama);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	/// <summary>
	/// The response body is not read; the price is worked out again from config with the same
	/// rounding as the display, so the amount deducted matches the amount shown.
	/// </summary>
	void BuySundryItemCallback(ActionResult actionResult){
		BlackMarketData data = Game_Data.shop_blackmarket_data[select_bm_item_id];
		switch(data.type){
		case 1:{
			int id = data.subtype;
			string cost_str = Base_Data.material[id].price;
			string[] price = cost_str.Split('|');
			int cost =0;
			if(data.buyType == 1){
				int base_cost = Int32.Parse(price[0]);
				float price_rate = 1+(data.currentBuyCount)*(Base_Data.blackmarketData[data.Id].increase)*0.01f;
				cost = Mathf.RoundToInt(Mathf.RoundToInt(base_cost*price_rate)*data.discount);

				Game_Data.tribe.gold -= cost;
			}else{
				int base_cost = Int32.Parse(price[1]);
				float price_rate = 1+(data.currentBuyCount)*(Base_Data.blackmarketData[data.Id].increase)*0.01f;
				cost = Mathf.RoundToInt(Mathf.RoundToInt(base_cost*price_rate)*data.discount);
				Game_Data.tribe.diamond -= cost;
			}

			// Indexing with ++ needs the material id to exist already in the stock dictionary; the
			// totem and fish branches need the same.
			Game_Data.warehouse_stock.materials[id] ++;
			break;
		}
		case 2:{
			int id = data.subtype;
			string cost_str = Base_Data.totem[id].price;
			string[] price = cost_str.Split('|');
			int cost =0;
			if(data.buyType == 1){
				int base_cost = Int32.Parse(price[0]);
				float price_rate = 1+(data.currentBuyCount)*(Base_Data.blackmarketData[data.Id].increase)*0.01f;
				cost = Mathf.RoundToInt(Mathf.RoundToInt(base_cost*price_rate)*data.discount);
				Game_Data.tribe.gold -= cost;
			}else{
				int base_cost = Int32.Parse(price[1]);
				float price_rate = 1+(data.currentBuyCount)*(Base_Data.blackmarketData[data.Id].increase)*0.01f;
				cost = Mathf.RoundToInt(Mathf.RoundToInt(base_cost*price_rate)*data.discount);
				Game_Data.tribe.diamond -= cost;
			}
			Game_Data.warehouse_stock.totems[id]++;
			break;
		}
		case 3:{
			int id = data.subtype;
			string cost_str = Base_Data.fish[id].price;
			string[] price = cost_str.Split('|');
			int cost =0;
			if(data.buyType == 1){
				int base_cost = Int32.Parse(price[0]);
				float price_rate = 1+(data.currentBuyCount)*(Base_Data.blackmarketData[data.Id].increase)*0.01f;
				cost = Mathf.RoundToInt(Mathf.RoundToInt(base_cost*price_rate)*data.discount);
				Game_Data.tribe.gold -= cost;
			}else{
				int base_cost = Int32.Parse(price[1]);
				float price_rate = 1+(data.currentBuyCount)*(Base_Data.blackmarketData[data.Id].increase)*0.01f;
				cost = Mathf.RoundToInt(Mathf.RoundToInt(base_cost*price_rate)*data.discount);
				Game_Data.tribe.diamond -= cost;
			}
			Game_Data.warehouse_stock.fishes [id]++;
			break;
		}
		}
		Define.UI_Root_mngr.refresh_date();
		string mess = Language_manager.get_value(Define.string_type.Tip , "shop_buy_succ");
		Common.tip(mess);
		// The count goes up only after the charge, so this purchase paid the old rate; with the
		// example above the next price becomes 200 * 1.3 = 260, and the discount is removed.
		data.currentBuyCount++;
		data.discount = 1f;
        
		// Rebuilding here shows the new undiscounted price before the gate reopens.
		init_blackmarket();	

		Define.has_call_back = true;
	
		TimeOutManager.getInstance().stop_timer();
	}
	
	/// <summary>
	/// Free refresh, possible only after the countdown has ended.
	/// </summary>
	public void nomal_reset_click(){
		if(can_reset_blackmarket){
			apply_shop_info();
		}
	}

	/// <summary>
	/// Opens a confirm tip giving the price of the next paid refresh, taken from the row at
	/// DailyFreashCount + 1; the gold price is used when non-zero, otherwise the diamond price.
	/// </summary>
	public void diamon_rest_click(){
        Common.log("刷新次数"+Game_Data.DailyFreashCount);
		BlackMarketFreash_Data data = Base_Data.blackmarketfreashData[Game_Data.DailyFreashCount+1];
		Tip_popmenu tip_p = Define.UI_Root_mngr.open_popmenu_and_get_manager<Tip_popmenu>(Define.UI_popmenu.Tip_popmenu , false);
		string mess = string.Empty;
		string cost_str = data.price;
		string[] price = cost_str.Split('|');
		int cost = Int32.Parse(price[0]);
        int diamond_cost = Int32.Parse(price[1]);
		if(cost != 0){
			mess = Language_manager.get_value(Define.string_type.Tip,"shop_ref_cost")+cost+Language_manager.get_value(Define.string_type.Tip,"gold");
			
		}else{
            cost = diamond_cost;
			mess = Language_manager.get_value(Define.string_type.Tip,"shop_ref_cost")+cost+Language_manager.get_value(Define.string_type.Tip,"diamond");
		}
        tip_p.init(Language_manager.get_value(Define.string_type.Ui,"title_refresh_shop") , mess);
		// Removing before assigning leaves apply_FreashSundryShopClick as the only confirm
		// handler.
		tip_p.sure_click -= apply_FreashSundryShopClick;
		tip_p.sure_click = apply_FreashSundryShopClick;
        Common.log("钻石刷新");
	}

	/// <summary>
	/// Sends request 1037; its handler only rebuilds the black market and reopens the gate,
	/// charging nothing.
	/// </summary>
	void apply_shop_info(){
		if(!Define.has_call_back){return;}
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);		
		Net.Instance.Send(1037, GetSundryShopCallback);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
		
	}

	void GetSundryShopCallback(ActionResult actionResult){
		init_blackmarket();
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	/// <summary>
	/// Checks locally that the player can afford the refresh before sending request 1084, using the
	/// same next-refresh row as the tip; a shortfall only shows a tip.
	/// </summary>
	void apply_FreashSundryShopClick(){
		BlackMarketFreash_Data data = Base_Data.blackmarketfreashData[Game_Data.DailyFreashCount+1];
		string cost_str = data.price;
		string[] price = cost_str.Split('|');
		int gold_cost = Int32.Parse(price[0]);
		int diamond_cost = Int32.Parse(price[1]);
		if(gold_cost != 0){
			if(Game_Data.tribe.gold - gold_cost < 0){
				string mess = Language_manager.get_value(Define.string_type.Tip , "notenough_gold");
				Common.tip(mess);
				return;
			}
		}else{
			if(Game_Data.tribe.diamond - diamond_cost < 0){
				string mess = Language_manager.get_value(Define.string_type.Tip , "notenough_diamond");
				Common.tip(mess);
				return;
			}
		}

		// The affordability check runs before the gate check, so a tip can appear even while
		// another request is pending.
		if(!Define.has_call_back){return;}
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
		Net.Instance.Send(1084, FreashSundryShopCallback);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	/// <summary>
	/// Deducts the gold price if non-zero, otherwise the diamond price, then refreshes the header
	/// and rebuilds the black market.
	/// </summary>
	void FreashSundryShopCallback(ActionResult actionResult){
		BlackMarketFreash_Data data = Base_Data.blackmarketfreashData[Game_Data.DailyFreashCount];
		string cost_str = data.price;
		string[] price = cost_str.Split('|');
		int gold_cost = Int32.Parse(price[0]);
		int diamond_cost = Int32.Parse(price[1]);
		if(gold_cost != 0){
			Game_Data.tribe.gold -= gold_cost;
			Common.log("客户端扣了金币"+gold_cost);
		}else{
			Game_Data.tribe.diamond -= diamond_cost;
            Common.log("客户端扣了钻石" + diamond_cost);
        }
		Define.UI_Root_mngr.refresh_date();
		init_blackmarket();

		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	/// <summary>
	/// Repeats the countdown logic from init_blackmarket every frame, so the reset buttons switch
	/// over as soon as the refresh time passes.
	/// </summary>
	void Update(){
		TimeSpan zero_diff =  (Game_Data.FreashSundryShopTime-DateTime.Now);
		if(zero_diff<=TimeSpan.Zero){
			black_market_contaner.resetBtnObj.SetActive(true);
			black_market_contaner.zuanshiRestObj.SetActive(false);
			can_reset_blackmarket = true;
			black_market_contaner.timeLable.text = "00:00:00";
		}else{
			black_market_contaner.resetBtnObj.SetActive(false);
			black_market_contaner.zuanshiRestObj.SetActive(true);
			can_reset_blackmarket = false;
			black_market_contaner.timeLable.text = zero_diff.ToString().Substring(0,8);
		}
	}


	/// <summary>
	/// Advances the field tutorial before opening the confirm popup for the clicked seed.
	/// </summary>
	public void seed_item_click(GameObject go){
		if(!Define.has_call_back){return;}
		TutoralManager.getInstance().Next(Define.Tutoral_Type.FieldTutoral);
			shopitem item = go.GetComponent<shopitem>();
			select_seed_id = item.id;
			Shop_popomenu_manager shop_popmenu = Define.UI_Root_mngr.open_popmenu_and_get_manager<Shop_popomenu_manager>(Define.UI_popmenu.shangcheng_popmenu);
			shop_popmenu.init(item.name.text , item.itemImg.sprite , item.des_info ,item.costImg.sprite,item.costtype,item.cost_count);
			shop_popmenu.sure_callback = null;
			shop_popmenu.sure_callback = apply_buyseed;
	}

	void apply_buyseed(){
        delay_apply_buyseed();
	}
	
	/// <summary>
	/// While another request is pending this retries itself every 0.1 s; CancelInvoke first keeps
	/// only one retry queued, so a confirmed seed purchase is sent once the gate opens.
	/// </summary>
	void delay_apply_buyseed(){
		if(!Define.has_call_back){
			CancelInvoke("delay_apply_buyseed");
			Invoke("delay_apply_buyseed",0.1f);
			return;
		}
		Common.log("种子请求"+select_seed_id);
		ActionParam prama = new ActionParam();
		prama ["ID"] = select_seed_id;
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
		// Seeds and regular items both use request 1036, told apart only by the ID sent.
		Net.Instance.Send(1036, buy_seed_callback,prama);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	void buy_seed_callback(ActionResult result){
		// A non-empty MSG is taken as a successful purchase and passed to the harvest animation;
		// an empty one charges nothing but still reopens the gate.
		string id = result["MSG"].ToString();
		Common.log("购买种子："+id);
		if(!id.Equals(string.Empty)){

			harvestAnim.gameObject.SetActive(true);
			harvestAnim.init(id,true);
			string cost_str = Base_Data.plant[select_seed_id].sprice;
			string[] price = cost_str.Split('|');
			int cost = Int32.Parse(price[0]);
			if(cost != 0){
				Game_Data.tribe.gold -= cost;
			}else{
				cost = Int32.Parse(price[1]);
				Game_Data.tribe.diamond -= cost;
			}
			Define.UI_Root_mngr.refresh_date();

			string mess = Language_manager.get_value(Define.string_type.Tip , "shop_buy_succ");
			Common.tip(mess);
		}
		Define.has_call_back = true;

		TimeOutManager.getInstance().stop_timer();
		// After the tutorial step advances, scrolling is turned back on when the tutorial state
		// reports true, undoing setSeedContanerPosition.
		TutoralManager.getInstance().Next(Define.Tutoral_Type.FieldTutoral);
		if(TutoralManager.getInstance().get_tutoral_state(Define.Tutoral_Type.FieldTutoral)){
			ScrollRect scroll_rect = mask_rect.gameObject.GetComponent<ScrollRect>();
			scroll_rect.enabled = true;
		}
	}

	/// <summary>
	/// For the listed channel types, items 10 and 14 are capped at 100 purchases per day, counted
	/// in PlayerPrefs under keys prefixed with the player id.
	/// </summary>
	void item_click(GameObject go){
		if(!Define.has_call_back){return;}
		shopitem item = go.GetComponent<shopitem>();
		select_item_id = item.id;
		if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN){
			if(select_item_id == 10){
				// When no purchase time is stored, the fallback date is not today, so both
				// counters are cleared; a new day clears both counters whichever item is checked.
				DateTime lastdt = DateTime.Parse(PlayerPrefs.GetString(GameSetting.Instance.Pid +"_buy_time", "5/5/2000 5:11:59 PM"));
				if( lastdt.Date != DateTime.Now.Date){
					PlayerPrefs.DeleteKey(GameSetting.Instance.Pid +"_item_10");
					PlayerPrefs.DeleteKey(GameSetting.Instance.Pid +"_item_14");
				}
				//check
				int s = PlayerPrefs.GetInt(GameSetting.Instance.Pid +"_item_10" , 0);
				// The count is checked before the popup opens, so the 101st purchase of the day is
				// refused with a tip.
				if(s >= 100){
					Common.tip(Language_manager.get_value(Define.string_type.Tip,"buy_limited"));
					return;
				}
			}else if(select_item_id == 14){
				DateTime lastdt = DateTime.Parse(PlayerPrefs.GetString(GameSetting.Instance.Pid +"_buy_time", "5/5/2000 5:11:59 PM"));
				if( lastdt.Date != DateTime.Now.Date){
					PlayerPrefs.DeleteKey(GameSetting.Instance.Pid +"_item_10");
					PlayerPrefs.DeleteKey(GameSetting.Instance.Pid +"_item_14");
				}
				//check
				int s = PlayerPrefs.GetInt(GameSetting.Instance.Pid +"_item_14" , 0);
				if(s >= 100){
					Common.tip(Language_manager.get_value(Define.string_type.Tip,"buy_limited"));
					return;
				}
			}
		}
		Shop_popomenu_manager shop_popmenu = Define.UI_Root_mngr.open_popmenu_and_get_manager<Shop_popomenu_manager>(Define.UI_popmenu.shangcheng_popmenu);
		shop_popmenu.init(item.name.text , item.itemImg.sprite , item.des_info, item.costImg.sprite,item.costtype,item.cost_count);
		shop_popmenu.sure_callback = null;
		shop_popmenu.sure_callback = apply_item;
	}

	/// <summary>
	/// Sends request 1036 with the selected item id; AddItemCallback handles the response.
	/// </summary>
	private void apply_item(){
		if(!Define.has_call_back){return;}
		ActionParam prama = new ActionParam();
		prama ["ID"] = select_item_id;
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
		Net.Instance.Send(1036, AddItemCallback,prama);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
		Common.log("购买道具"+select_item_id);

	}

	/// <summary>
	/// Deducts the config price, gold if non-zero, otherwise diamond, and adds one shop pack of
	/// Shop_Count units to the warehouse.
	/// </summary>
	void AddItemCallback(ActionResult result){
		string str = Base_Data.item[select_item_id].price;
		string[] price = str.Split('|');
		int cost = Int32.Parse(price[0]);
		
		if(cost != 0){
			Game_Data.tribe.gold -= cost;
		}else{
			cost = Int32.Parse(price[1]);
			Game_Data.tribe.diamond -= cost;
		}

		Define.UI_Root_mngr.refresh_date();
		// Existing entries are added to; new ids are inserted into both dictionaries together, so
		// items and item_is_new keep the same keys.
		if (Game_Data.warehouse_stock.items.ContainsKey(select_item_id)) {
			Game_Data.warehouse_stock.items[select_item_id] += Base_Data.item[select_item_id].Shop_Count; 
			Game_Data.warehouse_stock.item_is_new[select_item_id] = true;
		} else {
			Game_Data.warehouse_stock.items.Add(select_item_id, Base_Data.item[select_item_id].Shop_Count);
			Game_Data.warehouse_stock.item_is_new.Add(select_item_id,true);
		}
		Red_Dot.has_new_item = true;
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		// For capped items the counter and purchase time are saved after success, and the tip
		// shows the remaining count: the 37th purchase leaves 100 - 37 = 63.
		if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN){
			if(select_item_id == 10){
				int s = PlayerPrefs.GetInt(GameSetting.Instance.Pid +"_item_10" , 0);
				s++;
				PlayerPrefs.SetInt(GameSetting.Instance.Pid +"_item_10" , s);
				PlayerPrefs.SetString(GameSetting.Instance.Pid +"_buy_time" , DateTime.Now.ToString());
				Common.tip(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip , "buy_with_time_count",(100-s).ToString()));
			}else if(select_item_id == 14){
				int s = PlayerPrefs.GetInt(GameSetting.Instance.Pid +"_item_14" , 0);
				s++;
				PlayerPrefs.SetInt(GameSetting.Instance.Pid +"_item_14" , s);
				PlayerPrefs.SetString(GameSetting.Instance.Pid +"_buy_time" , DateTime.Now.ToString());
				Common.tip(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip , "buy_with_time_count",(100-s).ToString()));
			}else{
				string mess = Language_manager.get_value(Define.string_type.Tip , "shop_buy_succ");
				Common.tip(mess);
			}
		}else{
			string mess = Language_manager.get_value(Define.string_type.Tip , "shop_buy_succ");
			Common.tip(mess);
		}
		
	}
	
	
	/// <summary>
	/// Rebuilds the black market each time the menu opens, then moves the harvest animation to x =
	/// 60 when right-handed or any tutorial is active, and to -60 otherwise.
	/// </summary>
	void OnEnable () {
        
        init_blackmarket();
		if(Define.right_hand_habit||TutoralManager.getInstance().current_type != Define.Tutoral_Type.Null){			
			harvestAnim.transform.localPosition = new Vector3(60,199,0);
		}else{
			harvestAnim.transform.localPosition = new Vector3(-60,199,0);
		}
	}
	
	
	/// <summary>
	/// 返回
	/// </summary>
	public void back(){
		Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Shop_menu, false);
	}
	
	/// <summary>
	/// Shows the arrow on every scroll change and hides it once the grid's y passes (grid height -
	/// mask height) / 2; a 1000-high grid in a 600-high mask hides it above 200.
	/// </summary>
	public void scroll_rect_value_changed(){
		arrow.SetActive (true);
		if (grid_rect.localPosition.y < (mask_rect.rect.height - grid_rect.rect.height) / 2) {
		}
		if (grid_rect.localPosition.y > (grid_rect.rect.height - mask_rect.rect.height) / 2) {
			arrow.SetActive (false);
		}
	}
	
	/// <summary>
	/// Sizes the grid for at least four rows of 116 with 4-unit gaps (6 rows gives 696 + 20 = 716),
	/// then places the grid so its top edge meets the mask's top edge.
	/// </summary>
	private void change_grid_size(int count){
		if (count < 4) {
			count = 4;
		}
		grid_rect.sizeDelta = new Vector2 (416, 116 * count + 4 * (count - 1));
		grid_rect.localPosition = new Vector2 (0, (mask_rect.rect.height - grid_rect.rect.height) / 2);
	}
	
	#region 按鈕操作
	
	public void back_to_opmenu(){
		Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Op_Menu, false);
	}	
	
	/// <summary>
	/// Index 0 switches straight to the gold shop; any other index fetches diamond shop data first
	/// with request 1034.
	/// </summary>
	public void shop_type_btn_click(int index){
		if (index == 0) {
			Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.ShopJinbi_menu, false);
		} else {
			appy_diamoninfo ();
		}
	}

	void appy_diamoninfo(){
		if(!Define.has_call_back){return;}
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
		Net.Instance.Send(1034, GetDiamondShopCallback);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	/// <summary>
	/// Reopens the gate before switching, so the diamond shop menu receives input right away.
	/// </summary>
	void GetDiamondShopCallback(ActionResult actionResult){
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.ShopZuanshi_menu,false);
	}

	void refresh_diamond(){
		diamond_purchase.refresh();
	}



	#endregion
	
	#region 引导步骤中的UI操作
	void init_items(shop_contaner_item item_contaner,int[] id_vec){
		for(int i=0;i<6;i++){
			int id = id_vec[i];
			if(id == -1){continue;}
			shopitem shop_item = item_contaner.item_list[i];
			shop_item.gameObject.SetActive(true);
			shop_item.id = id;
			string cost_str = Base_Data.item[id].price;
			string[] price = cost_str.Split('|');
			int cost = Int32.Parse(price[0]);
			int prictype = 1;
			if(cost != 0){
				prictype = 1;
				shop_item.costImg.sprite = gold_icon;
			}else{
				prictype = 2;
				cost = Int32.Parse(price[1]);
				shop_item.costImg.sprite =diamon_icon;
			}
			string name_key = "name_"+Base_Data.item[id].name_key;
			string name = Language_manager.get_value(Define.string_type.Item , name_key);
			shop_item.name.text = name;
			shop_item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM,Base_Data.item[id].icon_index);
			shop_item.cost.text = Common.convert_int_to_string(cost);
			shop_item.costtype = prictype;
			shop_item.cost_count = cost;
			shop_item.des_info = Language_manager.get_value(Define.string_type.Item , "des_"+Base_Data.item[id].name_key);
			
			MyButton.Get (shop_item.gameObject).onClick = null;
			MyButton.Get (shop_item.gameObject).onClick = item_click;
			Common.setButtonEventListener(shop_item.gameObject);
		}
	}
	/// <summary>
	/// Fills up to six slots of a row from the id array, choosing the gold price when non-zero,
	/// otherwise diamond, and sets the pack-size label; clicks go to item_click.
	/// </summary>
	void init_items_with_count(shop_contaner_item item_contaner,int[] id_vec){
		for(int i=0;i<6;i++){
			int id = id_vec[i];
			if(id == -1){continue;}
			shopitem shop_item = item_contaner.item_list[i];
			shop_item.gameObject.SetActive(true);
			shop_item.id = id;
			string cost_str = Base_Data.item[id].price;
			string[] price = cost_str.Split('|');
			int cost = Int32.Parse(price[0]);
			int prictype = 1;
			if(cost != 0){
				prictype = 1;
				shop_item.costImg.sprite = gold_icon;
			}else{
				prictype = 2;
				cost = Int32.Parse(price[1]);
				shop_item.costImg.sprite =diamon_icon;
			}
			string name_key = "name_"+Base_Data.item[id].name_key;
			string name = Language_manager.get_value(Define.string_type.Item , name_key);
			shop_item.name.text = name;
			shop_item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM,Base_Data.item[id].icon_index);
			shop_item.cost.text = Common.convert_int_to_string(cost);
			// item_count_list must have a label at each index used for a visible slot.
			item_contaner.item_count_list[i].text = Base_Data.item[id].Shop_Count.ToString();
			shop_item.costtype = prictype;
			shop_item.cost_count = cost;
			shop_item.des_info = Language_manager.get_value(Define.string_type.Item , "des_"+Base_Data.item[id].name_key);
			
			MyButton.Get (shop_item.gameObject).onClick = null;
			MyButton.Get (shop_item.gameObject).onClick = item_click;
			Common.setButtonEventListener(shop_item.gameObject);
		}
	}





	/// <summary>
	/// Jumps the grid to the seed row for the tutorial and turns scrolling off; the two offsets
	/// differ by 240, matching the layout shift in Awake, and buy_seed_callback turns scrolling
	/// back on.
	/// </summary>
	public void setSeedContanerPosition()
	{
		if(Define.has_exp_shop){
			grid_rect.localPosition = new Vector2(grid_rect.localPosition.x, -460);
			ScrollRect scroll_rect = mask_rect.gameObject.GetComponent<ScrollRect>();
			scroll_rect.enabled = false;
		}else{
			grid_rect.localPosition = new Vector2(grid_rect.localPosition.x, -220);
			ScrollRect scroll_rect = mask_rect.gameObject.GetComponent<ScrollRect>();
			scroll_rect.enabled = false;
		}
	}

	/// <summary>
	/// Moves the grid to the diamond-price section; the positions 12 and 252 again differ by the
	/// 240-unit offset of the extra row.
	/// </summary>
	public void go_to_diamond(){
		if(Define.has_exp_shop){
			grid_rect.localPosition = Common.set_v2(0,12);
		}else{
			grid_rect.localPosition = Common.set_v2(0,252);
		}

	}

	#endregion
}
