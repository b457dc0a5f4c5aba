/*
 * Shows a help bubble with a pointer. Show picks the text by index from HELP_CONTENTS, turns or
 * moves the pointer for that hint and places the bubble at the matching entry of Positions.
 */
using UnityEngine;

public class HandDlg : BasePopupUI
{
    private const string HELP_OPEN_ACHIEVEMENT = "See all the achievements\n you can be got.";
    private const string HELP_GET_ACHIEVEMENT = "Click to get the\n achievement rewards.";
    private const string HELP_UPGRADE_MOTO = "Upgrade the moto";
    private const string HELP_ATTACKING_MOTO = "Throw to the NPCMoto in a line";
    private const string HELP_BUYING_MOTO = "Buy this better moto";

    static readonly string[] HELP_CONTENTS = {
	    	"See all the achievements\n you can be got.",
	    	"Click to get the\n achievement rewards.",
            "Upgrade the moto",
	    	"Throw to the NPCMoto in a line",
	    	"Buy this better moto"
        };
    #region data
    /// <summary>
    /// One slot per hint; until other code fills it, every entry is Vector3.zero.
    /// </summary>
    public static Vector3[] Positions = new Vector3[HELP_CONTENTS.Length];
    public static int OPEN_ACHIEVEMENT = 0;
    public static int GET_ACHIEVEMENT = 1;
    public static int UPGRADE_MOTO = 2;
    public static int ATTACKING_MOTO = 3;
    public static int BUYING_MOTO = 4;
    #endregion

    Transform pointerContainer;
    Transform content;

    public void Show(int id)
    {
        // Out-of-range indices are clamped: -3 shows the first hint and 9 the last.
        id = (id < 0) ? 0 : (id >= HELP_CONTENTS.Length) ? HELP_CONTENTS.Length - 1 : id;

        Transform trans = this.transform;
        // The children are looked up once and kept.
        if (pointerContainer == null)
            pointerContainer = trans.Find("pointerContainer");
        if (content == null)
            content = trans.Find("content");

        content.GetComponent<UILabel>().text = HELP_CONTENTS[id];

        if (id == UPGRADE_MOTO)
            pointerContainer.eulerAngles = new Vector3(0, 180, 0);
        else if (id == BUYING_MOTO)
        {
            // Only this branch moves the pointer and the text, so those offsets stay on this
            // instance for later hints.
            pointerContainer.localPosition = new Vector3(0, -100, 0);
            pointerContainer.eulerAngles = new Vector3(0, 0, 180);
            content.localPosition = new Vector3(0, -100, 0);
        }
        else if (id == GET_ACHIEVEMENT)
            pointerContainer.eulerAngles = new Vector3(0, 0, 45);
        else
            pointerContainer.eulerAngles = new Vector3(0, 0, 0);
        // The attack hint is placed in world space; all the others are placed relative to the
        // parent.
        if (id == ATTACKING_MOTO)
            trans.position = Positions[id];
        else
            trans.localPosition = Positions[id];
        base.Show();
        enabled = true;
    }
}
