/*
 * Shows the seed score and one row per Game_Data.score_sales entry, and exchanges score for a
 * row's items through the server. OnEnable refreshes the score, then builds or reuses rows and
 * passes each its index, first item, cost and btn_click. btn_click checks the score locally,
 * stores the chosen index, and sends the request under the shared Define.has_call_back lock.
 * reward_callback then deducts the cost and adds the items locally.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

    /// <summary>
    /// Score exchange page; rows are rebuilt whenever the score_sales count differs from the
    /// existing row count.
    /// </summary>
    public class Score_Shop_manager : MonoBehaviour {

        public Text total_score;
        public RectTransform container_trans;

        /// <summary>
        /// The prefab is loaded on first need and kept for later rebuilds.
        /// </summary>
        private GameObject element;
        /// <summary>
        /// Index into score_sales, kept from the click until reward_callback uses it.
        /// </summary>
        private int exchange_index;

        private List<score_element> element_list = new List<score_element>();

        // Use this for initialization
        private void OnEnable()
        {
            refresh();
            int count = Game_Data.score_sales.Count;
            if (element_list.Count != count)
            {
                // Rows sit 120 apart minus the trailing 4, with a minimum of 460: 5 sales give
                // 596, and 3 give 460. The position then shifts by half the height difference from
                // the parent.
                container_trans.sizeDelta = new Vector2(416, Mathf.Max(460, 120 * count - 4));
                container_trans.localPosition = Common.set_v2(0, -(container_trans.sizeDelta.y - container_trans.parent.GetComponent<RectTransform>().sizeDelta.y) / 2);
                // Old rows are destroyed before new ones are made, so the list length matches
                // count.
                foreach (score_element _element in element_list)
                {
                    Object.Destroy(_element.gameObject);
                }
                element_list.Clear();
                if (element == null)
                {
                    element = Resources.Load("Prefabs/UI/score_element") as GameObject;
                }
                int i;
                for (i = 0; i < count; i++)
                {
                    GameObject go = Object.Instantiate(element);
                    go.transform.SetParent(container_trans);
                    score_element ele = go.GetComponent<score_element>();
                    element_list.Add(ele);
                }
            }
            int j;
            // Every row is re-initialised on each enable, including reused ones.
            for (j = 0; j < count; j++)
            {
                element_list[j].init(j, Game_Data.score_sales[j].item[0], Game_Data.score_sales[j].cost, btn_click);
            }
        }

        void refresh()
        {
            total_score.text = Game_Data.seed_score.ToString();
        }

        void btn_click(GameObject go)
        {
            if (!Define.has_call_back)
            {
                return;
            }
            // The row index is read from the score_element on the clicked object's parent.
            exchange_index = go.transform.parent.GetComponent<score_element>().id;
            int need_score_limit = Game_Data.score_sales[exchange_index].cost; //刷新后 判断是否可以直接兑换

            if (Game_Data.seed_score < need_score_limit)
            {
                Common.tip(Language_manager.get_value(Define.string_type.Ui, "ui_exchange_need_score"));
                return;
            }

            // The lock is taken only after the score check, so a short score never sends a
            // request.
            Define.has_call_back = false;

            ActionParam parameter = new ActionParam();
            parameter["ID"] = Game_Data.score_sales[exchange_index].id;

            NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
            Net.Instance.Send(Net.NetType.kExchangeByScore, reward_callback, parameter);
            TimeOutManager.getInstance().start_timer();
        }

        void reward_callback(ActionResult result)
        {
            Define.has_call_back = true;
            TimeOutManager.getInstance().stop_timer();
            // The result is not read; the cost and items come from the stored exchange_index.
            Game_Data.seed_score -= Game_Data.score_sales[exchange_index].cost;
            Game_Data.add_reward(Game_Data.score_sales[exchange_index].item);
            refresh();

            Common.tip(Language_manager.get_value(Define.string_type.Ui, "ui_exchange_success"));
        }

        /// <summary>
        /// Leaving is refused while a request is pending.
        /// </summary>
        public void close()
        {
            if (!Define.has_call_back)
            {
                return;
            }
            Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Manor_Menu);
        }

        public void show_rule()
        {
            One_Button_Pop_manager manager = Define.UI_Root_mngr.open_popmenu_and_get_manager<One_Button_Pop_manager>(Define.UI_popmenu.Big_Show_popmenu);
            string title = Language_manager.get_value(Define.string_type.Ui, "ui_score_rule");
            // seed_score_limit is inserted into the rule text.
            string content = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Ui, "ui_score_rule_content", Game_Data.seed_score_limit.ToString());
            string button = Language_manager.get_value(Define.string_type.Ui, "pop_btn_confirm");
            manager.init(title, content, button, 1);
        }
    }
