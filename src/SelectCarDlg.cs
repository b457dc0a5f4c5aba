/*
 * Runs the vehicle shop: a carousel of models, the player's gold, a lock overlay and buy or play
 * buttons. OnEnable rebuilds the per-model attribute panels and a fresh ShowCars, which owns the
 * car objects and their slide animations. Every index change goes through the selectIcon setter,
 * which lets ShowCars wrap the index and then reads it back to refresh price, name, lock state,
 * buttons and attributes. Purchases and rewarded-video gold are written to LocalDB and saved at
 * once. A model counts as unlocked when its bit is set in LocalDB.unlockCar.
 */
using IceEngine.Interfaces;
using IceEngine.Patterns;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 摩托车展示对话方法
/// </summary>
public class SelectCarDlg : BaseUI
{
    public List<GameObject> carList;           //所有摩托车对象列表
    public List<GameObject> lifes;
    public UILabel priceLabel;                 //价格标签
    public UILabel goldLabel;                  //金币标签
    public UILabel motoNameLabel;              //motoName标签
    public Transform lockPanel;                //lock对象的Transform
    public Transform attributesPanel;          //属性面板
    /// <summary>
    /// One child of attributesPanel per model, indexed like Global.Instance.motos; the selectIcon
    /// setter shows only the child at the current index.
    /// </summary>
    private Transform[] attributesArray;       //属性对象列表
    public Transform buyBtn;                   //购买按钮
    public Transform priceContainer;           //价格容器
    public Transform showMotosContainer;       //展示摩托车的容器
    private ShowCars cars;                     // 汽车对象，摩托车对象
    public Transform playBtn;                  //play按钮
    private static SelectCarDlg _instance;     //唯一实例
    public Transform leftBtn;               //向左侧按钮
    public Transform rightBtn;              //向右侧按钮
    private int frameCounter;                //帧数
    /// <summary>
    /// Phase flag for Update: it is set after a shrink tween starts and cleared after a grow tween
    /// starts.
    /// </summary>
    private bool hasReachEnd;               //是否到达末尾
    /// <summary>
    /// Slide direction handed to ShowCars. It starts true, so the first car shown enters from
    /// positive local x.
    /// </summary>
    private bool hitRightBtn = true;        //是否点击了右侧按钮
    /// <summary>
    /// Stays -1 until a purchase fails; it then holds the price minus the gold held and is read
    /// through ShortGold.
    /// </summary>
    private int shortGold = -1;             //缺少的金币
    /// <summary>
    /// 唯一实例
    /// </summary>
    public static SelectCarDlg Instance
    {
        get
        {
            if (_instance == null)      //如果唯一实例为空
            {
                // Found once with FindObjectOfType and cached. If no SelectCarDlg is loaded the
                // result is null, and the lookup runs again on the next access.
                _instance = FindObjectOfType(typeof(SelectCarDlg)) as SelectCarDlg;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Runs on every enable, so the array and ShowCars are rebuilt each time. The new ShowCars
    /// starts at index -1, so the next selectIcon assignment is treated as a first show with no
    /// outgoing car.
    /// </summary>
    void OnEnable()
    {
        //获取attributePanel对象个数
        attributesArray = new Transform[attributesPanel.childCount];  
        for (int i = 0; i < attributesPanel.childCount; i++)     //迭代每一个对象
        {
            attributesPanel.GetChild(i).gameObject.SetActive(false);    //子对象不可见
            attributesArray[i] = attributesPanel.GetChild(i);           //获取每个对象放到数组中
        }
        //获取ShowCars对象
        cars = new ShowCars(showMotosContainer, carList);

    }

    #region MonoBehavious various
    public void Update()
    {
        ++frameCounter;
        // Every 25th frame both arrow buttons start a 0.5 s scale tween, alternating between 1.05
        // and 0.952381, which makes them pulse.
        if (frameCounter % 25 == 0)     //每25帧
        {
            if (hasReachEnd)           //如果到达了末尾
            {
                //左按钮按动画
                Go.to(leftBtn, 0.5f, new GoTweenConfig().scale(1.05f));
                //右按钮按动画
                Go.to(rightBtn, 0.5f, new GoTweenConfig().scale(1.05f));
                hasReachEnd = false;     //未到达末尾
            }
            else
            {
                //左按钮按动画
                Go.to(leftBtn, 0.5f, new GoTweenConfig().scale(0.952381f));
                //右按钮按动画
                Go.to(rightBtn, 0.5f, new GoTweenConfig().scale(0.952381f));
                hasReachEnd = true;      //到达末尾
            }
        }
    }
    #endregion

    /// <summary>
    /// 按钮的回调方法
    /// </summary>
    /// <param name="obj">按钮的对象</param>
    public void BtnOnClick(GameObject obj)
    {
        IFacade facade = Facade.Instance;        //消息接口对象
        switch (obj.name)               //选择不同的名称（按钮）
        {
            case "BackBtn":             //退出按钮
                facade.SendNotification("showMain");   //发送消息
                RiseSdk.Instance.CloseBanner();        //关闭banner广告
                Hide();     //对话框收起
                break;
            case "Rate":             //评价按钮
                facade.SendNotification("showRate", gameObject);      //发送评价消息
                break;
            case "BuyBtn":        //购买按钮
                int idx = cars.idx;     //获取汽车索引
                //如果金币不足
                if (LocalDB.gold < Global.Instance.motos[idx].price)
                {
                    // Example: a price of 500 with 320 gold stores 180 and asks for the
                    // not-enough-gold dialog with this GameObject as body.
                    shortGold = Global.Instance.motos[idx].price - LocalDB.gold;
                    facade.SendNotification("showNotEnoughGold", gameObject);   //发送金币不足消息
                }
                else
                {
                    LocalDB.gold -= Global.Instance.motos[idx].price;       //扣除金币
                    //设置解锁的条件
                    LocalDB.unlockCar = (byte)(LocalDB.unlockCar | (1 << idx));
                    LocalDB.save();                    //保存信息
                    goldLabel.text = LocalDB.gold.ToString();    //金币文本域显示金币

                    //设置选定图标参数
                    selectIcon = idx;
                    // selectIcon was just set to the index already on screen, so ShowCars did not
                    // animate. The setter still saw the model as unlocked, swapped buy for play
                    // and stored it as the selected car.
                    LocalDB.selectCar = selectIcon;       //参数保存
                }
                break;
            case "PlayBtn":    //开始按钮
                // The getter returns ShowCars' wrapped index, so this checks the model actually on
                // screen.
                if (isLocked(selectIcon))     //选定的icon在锁的状态
                {
                    facade.SendNotification("showNotPurchased", gameObject);     //发送未购买消息
                    return;
                }
                facade.SendNotification("loadGame", "Game_shu");   //发送读取游戏消息
                break;
            case "LeftButtonContainer":       //向左滑动
                hitRightBtn = false;        //没有点击右侧按钮
                // Can step to -1 or to Count; ShowCars wraps it to the other end.
                selectIcon -= 1;            //选中的icon索引减1
                break;
            case "RightButtonContainer":      //向右滑动
                hitRightBtn = true;         //点击了右侧按钮
                selectIcon += 1;            //选中的icon索引加1
                break;
            case "Box":
                RiseSdk.Instance.ShowAd("custom");      //显示自定义广告
                break;
            case "FreeCoin":        //免费得金币
                //订阅奖励视频成功事件，回调SCDGetFreeCoinSuccess方法
                RiseSdkListener.GetRewardAdSuccessEvent -= SCDGetFreeCoinSuccess;  //不会重复订阅
                // Removing the handler before adding it keeps at most one subscription however
                // often the button is pressed.
                RiseSdkListener.GetRewardAdSuccessEvent += SCDGetFreeCoinSuccess;
                RiseSdk.Instance.ShowRewardAd();           //展示视频
                break;
        }
    }

    // A video that was closed or failed leaves the handler on; it goes with the dialog, so a reward in
    // another scene does not reach it.
    void OnDestroy()
    {
        RiseSdkListener.GetRewardAdSuccessEvent -= SCDGetFreeCoinSuccess;
    }

    //免费金币的回调方法
    void SCDGetFreeCoinSuccess(int gold)
    {
        RiseSdkListener.GetRewardAdSuccessEvent -= SCDGetFreeCoinSuccess;    //防止第二次调用时继续调用
        // A reward of zero or less is ignored, with no save and no toast.
        if (gold > 0)     //如果是正
        {
            LocalDB.gold += gold;     //本地数据库增加金币
            LocalDB.save();           //保存金币
            UpdateSelectCarDlgGold();   //更新对话框金币数值
            RiseSdk.Instance.Toast("SelectCarDlg:You have got $" + gold + ".", true);     //弹出toast
        }
    }
    /// <summary>
    /// 更新对话框中金币的值
    /// </summary>
    public void UpdateSelectCarDlgGold()
    {
        goldLabel.text = LocalDB.gold.ToString();      //设置金币数值
    }

    /// <summary>
    /// 隐藏对话框
    /// </summary>
    public override void Hide()
    {
        //设置lockPanel中lock对象为不可见
        lockPanel.Find("Lock").gameObject.SetActive(false);
        cars.Hide();      //汽车隐藏
        base.Hide();      //原生方法隐藏对话框
    }
    public override void Show()
    {
        base.Show();     //显示对话框
        goldLabel.text = LocalDB.gold.ToString();   //将金币数值显示到文本对象中
        // Restores the stored selection. If ShowCars already shows that index no animation runs,
        // but the labels and buttons are still refreshed.
        selectIcon = LocalDB.selectCar;      //设置选中的图标
    }
    public int ShortGold
    {
        get
        {
            return shortGold;
        }
    }

    /// <summary>
    /// 设置和获取汽车索引
    /// </summary>
    public int selectIcon
    {
        get
        {
            return cars.idx;     //返回所选汽车的索引
        }
        set
        {
            // Show returns early when the raw value equals the current index, but the rest of this
            // setter still runs.
            cars.Show(value, hitRightBtn);      //显示汽车
            // Reads back the wrapped index: with 4 models, -1 becomes 3 and 4 becomes 0, and every
            // lookup below uses that value.
            value = cars.idx;                   //获取汽车索引
            priceLabel.text = Global.Instance.motos[value].price.ToString();   //价格标签
            motoNameLabel.text = Global.Instance.motos[value].name;            //汽车名字标签
            bool locked = isLocked(value);      //判断所选的图标是否已经锁定
            if (locked)      //如果已经锁定
            {
                lockPanel.Find("Lock").gameObject.SetActive(true);
            }
            else
            {
                lockPanel.Find("Lock").gameObject.SetActive(false);
            }

            buyBtn.gameObject.SetActive(locked);      //购买按钮可见
            playBtn.gameObject.SetActive(!locked);    //开始按钮可见
            priceContainer.gameObject.SetActive(locked);   //价格容器可见

            // Only unlocked models become the stored selection. Browsing to a locked one leaves
            // LocalDB.selectCar on the last unlocked model shown.
            if (!locked)       //如果没有被锁定
            {
                LocalDB.selectCar = value;     //属性赋值
            }
            //每个attribute是否可见
            for (int i = 0; i < attributesArray.Length; i++)
            {
                if (i == value)     //如果i=value
                {
                    attributesArray[i].gameObject.SetActive(true);    //可见
                }
                else
                {
                    attributesArray[i].gameObject.SetActive(false);   //不可见
                }
            }
        }
    }
    /// <summary>
    /// 判断是否锁定
    /// </summary>
    /// <param name="idx">汽车索引</param>
    public bool isLocked(int idx)
    {
        //unlockCar中idx对应的位为0时，为locked
        return ((1 << idx) & LocalDB.unlockCar) == (0);
    }

}
#region 类 ShowCars
/// <summary>
/// Owns the carousel's car objects. The constructor hides the container, moves every car under the
/// sibling Panel and finds the arrow buttons by scene path. Show slides the previous car out and
/// the new one in from the opposite side, then parents the arrived car back under the container.
/// </summary>
class ShowCars
{
    private static float carOriginalPosX;   //原始x坐标
    private static bool hasSetCarOriginalPosX;     //是否有x坐标原始值保存
    private readonly Transform panel;    //panel
    private readonly Transform leftBtn;     //左按钮
    private readonly Transform rightBtn;     //右按钮
    private readonly float selectCarOriginalPosition = 100;   //选中的车辆初始位置
    /// <summary>
    /// -1 means no car has been shown yet; after the first Show it holds a wrapped index in
    /// 0..Count-1.
    /// </summary>
    private int _idx = -1;
    private Transform parent;        //父级对象
    private GameObject activeCar;    //当前车辆对象
    private GameObject floor;        //地板
    private static float ANIMATION_TIME = 1;            //动画时间
    public int Count;      //摩托车对象的个数
    List<GameObject> cars;   //摩托车对象列表
    public ShowCars(Transform trans, List<GameObject> cars)
    {
        parent = trans;    //ShowMotoContainer
        floor = parent.Find("Floor").gameObject;
        panel = trans.parent.Find("Panel");     //父级对象中的Panel
        parent.gameObject.SetActive(false);     //ShowMotoContainer不可见

        for (int i = 0; i < cars.Count; i++)        //迭代每一个car
        {
            cars[i].gameObject.SetActive(false);    //看不到汽车对象
            cars[i].transform.parent = panel;       //设置每个车辆的父级对象
        }
        Count = cars.Count;     //获取列表中车辆的个数
        this.cars = cars;        //获取传递列表赋值给列表
        // Found by absolute scene path during construction. The arrows must exist by then, or Find
        // returns null and reading .transform throws.
        leftBtn = GameObject.Find("SelectCarBtn/LeftButtonContainer").transform;       //选择按钮的Transform
        rightBtn = GameObject.Find("SelectCarBtn/RightButtonContainer").transform;     //选择按钮的Transform
    }
    /// <summary>
    /// 索引显示方法
    /// </summary>
    /// <param name="index">索引</param>
    /// <param name="hitRightButton">是否点击了右侧按钮</param>
    public void Show(int index, bool hitRightButton)
    {
        // Compares the raw index, before wrapping, with the stored wrapped one.
        if (_idx == index)    //索引相同
        {
            return;
        }

        parent.gameObject.SetActive(true);     //父级容器可见
        panel.gameObject.SetActive(true);      //面板可见
        floor.SetActive(true);                 //地板可见

        // Any negative index maps to the last model and any index at or past Count maps to the
        // first: with Count 4, -1 gives 3 and 4 gives 0.
        int wrappedIndex = index < 0 ? Count - 1 : (index >= Count ? 0 : index);   //获取index的合法值

        //原有车辆先运动到屏幕外，再调入新的车
        if (_idx >= 0)      //如果已有当前车辆
        {
            //原当前车GameObject
            GameObject oriActiveCar = cars[_idx];
            oriActiveCar.transform.parent = panel;   //设置原当前车对象的父级对象
            //按钮隐藏
            leftBtn.gameObject.SetActive(false);     //左按钮不可见
            rightBtn.gameObject.SetActive(false);    //右按钮不可见
            //向左运动
            if (hitRightButton)             //如果点击了右侧按钮
            {
                //设置原有车对象移动后的位置
                Vector3 toPos =
                        new Vector3(-selectCarOriginalPosition, oriActiveCar.transform.localPosition.y,
                                    oriActiveCar.transform.localPosition.z);
                // Right arrow: the old car leaves towards x -100 while the new one enters from x
                // +100. The left arrow mirrors both.
                Go.to(oriActiveCar.transform, ANIMATION_TIME, new GoTweenConfig().localPosition(toPos).setEaseType(GoEaseType.CubicIn)
                    .onComplete(c =>
                    {
                        oriActiveCar.SetActive(false);    //原汽车不可见
                        //控件可见
                            leftBtn.gameObject.SetActive(true);
                            rightBtn.gameObject.SetActive(true);
                    })
                    );
            }
            //向右运动
            else
            {
                //未点击右侧按钮
                //设置原有车对象移动后的位置
                Vector3 toPos =
                        new Vector3(selectCarOriginalPosition, oriActiveCar.transform.localPosition.y,
                                    oriActiveCar.transform.localPosition.z);
                Go.to(oriActiveCar.transform, ANIMATION_TIME, new GoTweenConfig().localPosition(toPos).setEaseType(GoEaseType.CubicIn)
                    .onComplete(c =>
                    {
                        oriActiveCar.SetActive(false);    //原汽车不可见
                        //控件可见
                            leftBtn.gameObject.SetActive(true);
                            rightBtn.gameObject.SetActive(true);
                    })
                    );
            }
        }

        //进入
        _idx = wrappedIndex;                     //当前车索引
        activeCar = cars[_idx];      //当前车
        activeCar.SetActive(true);          //当前对象可见
        // Captured so the completion callback reparents the car that made this trip, even if a
        // later Show has replaced activeCar by then.
        GameObject arrivingCar = activeCar;  // activeCar may change before this car's tween ends
        if (activeCar.transform.parent != panel)  //如果当前对象的父级对象不是panel
        {
            activeCar.transform.parent = panel;
        }
        // The car lands at x carOriginalPosX and keeps its current local y and z.
        Vector3 targetPos =
                new Vector3(carOriginalPosX, activeCar.transform.localPosition.y,
                            activeCar.transform.localPosition.z);
        if (hitRightButton)
        {
            Vector3 stPos = new Vector3(selectCarOriginalPosition, activeCar.transform.localPosition.y,
                                        activeCar.transform.localPosition.z);
            activeCar.transform.localPosition = stPos;
            Go.to(activeCar.transform, ANIMATION_TIME, new GoTweenConfig().localPosition(targetPos).setEaseType(GoEaseType.CubicOut)
                .onComplete(c =>
                {
                    // After arriving, the car moves from Panel back under the container; the next
                    // Show moves it under Panel again before it leaves.
                    arrivingCar.transform.parent = this.parent;
                })
                );
        }
        else
        {
            Vector3 stPos = new Vector3(-selectCarOriginalPosition, activeCar.transform.localPosition.y,
                                        activeCar.transform.localPosition.z);
            activeCar.transform.localPosition = stPos;
            Go.to(activeCar.transform, ANIMATION_TIME, new GoTweenConfig().localPosition(targetPos).setEaseType(GoEaseType.CubicOut)
                .onComplete(c =>
                {
                    arrivingCar.transform.parent = this.parent;
                })
                );
        }
    }
    /// <summary>
    /// 隐藏汽车列表背景
    /// </summary>
    public void Hide()
    {
        // Only hides the containers. The index and car objects stay, so a following Show with the
        // same index returns early.
        parent.gameObject.SetActive(false);   //容器隐藏
        panel.gameObject.SetActive(false);    //面板隐藏
    }
    /// <summary>
    /// 获取选择的idx
    /// </summary>
    public int idx
    {
        get
        {
            return _idx;
        }
    }
}
#endregion
