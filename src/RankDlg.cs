/*
 * Fills a leaderboard from LocalDB.rankList. On the first Show each row of the IceItemContainer is
 * wrapped in a RankItem, which clears the row's three labels. Every Show then writes rank, name
 * and score into as many rows as there are entries and hides the rest. BtnOnClick returns to the
 * main menu or asks for the rate dialog, passing this GameObject as the notification body.
 */
using IceEngine.Interfaces;
using IceEngine.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜
/// </summary>
public class RankDlg : BaseUI
{
    /// <summary>
    /// Row wrappers, built once and reused on every Show, so rows added to the container later are
    /// not picked up.
    /// </summary>
    readonly List<RankItem> items = new List<RankItem>();
    /// <summary>
    /// 展示RankDlg对象
    /// </summary>
    public override void Show()
    {
        Transform trans = transform;
        if (items.Count <= 0)    //如果items是空的
        {
            IceItemContainer itemLayer = trans.Find("DragPanel/ItemLayer").GetComponent<IceItemContainer>();
            // The rows are read right after Reposition and get ranks in the order Items returns
            // them.
            itemLayer.Reposition();

            foreach (Transform item in itemLayer.Items)    //迭代其中每个条目对象
            {
                //将RankItem对象加入到items中
                items.Add(new RankItem(item));
            }
        }

        base.Show();      //展示排行榜对话框

        //获取排行榜本地数据
        List<RankObj> rankList = LocalDB.rankList;
        int i = 0;
        foreach (RankItem item in items)   //迭代items中的每个item
        {
            // Rows beyond the list length are hidden. With 3 stored scores and 10 rows, rows 1 to
            // 3 show ranks 1 to 3 and rows 4 to 10 are deactivated.
            if (i < rankList.Count)      //如果没有超出排行榜长度
            {
                item.idx = i + 1;        //获取索引
                item.name = rankList[i].name;   //获取名称
                item.score = rankList[i].score;  //获取分数
                item.active = true;              //设置可见
            }
            else
            {
                item.active = false;             //设置不可见
            }
            i++;
        }
    }

    /// <summary>
    /// 按键回调方法
    /// </summary>
    /// <param name="obj">按键的对象</param>
    public void BtnOnClick(GameObject obj)
    {
        IFacade facade = Facade.Instance;
        if (obj.name.Equals("backBtn"))       //如果是返回按钮
        {
            facade.SendNotification("showMain");      //发送展示菜单消息
            Hide();                                   //对话框隐藏
        }
        if (obj.name.Equals("rate"))          //如果是rate对象
        {
            facade.SendNotification("showRate", gameObject);
        }
    }

    /// <summary>
    /// 排行榜列表中列表项
    /// </summary>
    class RankItem
    {

        public RankItem(Transform item)     //构造方法
        {
            m_trans = item;
            _idx = item.Find("idx").GetComponent<UILabel>();    //获取idx
            _score = item.Find("score").GetComponent<UILabel>();   //获取score
            _nameField = item.Find("namefield").GetComponent<UILabel>();  //获取姓名
            _idx.text = string.Empty;      //置空
            _score.text = string.Empty;    //置空
            _nameField.text = string.Empty;  //置空
        }
        /// <summary>
        /// 展示
        /// </summary>
        public void Show()
        {

        }
        private readonly Transform m_trans;    //条目对象
        private readonly UILabel _idx;         //索引，第一列
        private readonly UILabel _nameField;     //姓名，第二列
        private readonly UILabel _score;        //分数，第三列

        //设置是否可见
        public bool active
        {
            get
            {
                return m_trans.gameObject.active;
            }
            set
            {
                // Switches the row and all its children together.
                m_trans.gameObject.SetActiveRecursively(value);
            }
        }
        //设置idx
        public int idx
        {
            get
            {
                // An empty label reads as 0, the state the constructor leaves. Any other
                // non-numeric text would make int.Parse throw.
                return int.Parse(_idx.text == string.Empty ? "0" : _idx.text);   //文本格式的对象转换为int类型
            }
            set
            {
                // Writes only when the number differs from the one the label already shows, so
                // refreshing an unchanged board leaves the labels untouched.
                if (idx == value)     //如果获取的idx是当前值
                {
                    return;          //退出函数
                }
                _idx.text = value.ToString();    //设置文本对象为值，第一列
            }
        }
        //设置score
        public int score
        {
            get
            {
                return int.Parse(_score.text == string.Empty ? "0" : _score.text);   //文本格式的对象转换为int类型
            }
            set
            {
                if (score == value)     //与当前值重复
                {
                    return;
                }
                _score.text = value.ToString();
            }
        }
        //设置name
        public string name
        {
            get
            {
                return _nameField.text;
            }
            set
            {
                if (_nameField.text == value)
                {
                    return;
                }
                _nameField.text = value;
            }
        }
    }
}
