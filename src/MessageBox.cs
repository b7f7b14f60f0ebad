using UnityEngine;
using System;

// The notice: two lines and a confirm button. There is no renderer: it logs what it shows.
public class MessageBox : MonoBehaviour
{
    public static MessageBox INSTANCE;

    /// <summary>
    /// Show sets this to the box's id and confirm sets it back to 0, which makes CanShowAdv true
    /// again.
    /// </summary>
    public int showingId; //0: 没有显示
    private string[] lines = new string[2];
    private Action onConfirm;

    void Awake()
    {
        INSTANCE = this;
    }

    public void SetConfirmAdv(string title, string content, Action onConfirm, out Action<string> setConfirmAdv, out Action<string> setCancelAdv, int style = 0)
    {
        this.onConfirm = onConfirm;
        lines = new string[] { title, content };
        // These setters change a line later. A change is logged only if the text differs and a box
        // is showing.
        setConfirmAdv = (string text) => SetLine(0, text);
        setCancelAdv = (string text) => SetLine(1, text);
    }

    void SetLine(int index, string text)
    {
        if (lines[index] != text)
        {
            lines[index] = text;
            if (showingId != 0)
            {
                Debug.Log("MessageBox " + showingId + ": " + text);
            }
        }
    }

    public void Show(int id)
    {
        showingId = id;
        Debug.Log("MessageBox " + id + ": " + lines[0] + " | " + lines[1]);
    }

    public void ShowWithMsg(int id, int param1, int param2, int param3, string rewards)
    {
        // Clears the last confirm action, so confirming this message runs nothing.
        onConfirm = null;
        // rewards is "name,count" pairs split by ';'. For example, "grenade,3;boxcopper,3" gives
        // "grenade x3 boxcopper x3 ". Each entry needs a comma or r[1] throws.
        lines = new string[] { "Message " + id, string.Empty };
        foreach (string reward in rewards.Split(';'))
        {
            string[] r = reward.Split(',');
            lines[1] += r[0] + " x" + r[1] + " ";
        }
        Show(id);
    }

    public bool CanShowAdv()
    {
        return showingId == 0;
    }

    void OnClickConfirm()
    {
        if (showingId == 0)
        {
            return;
        }
        Debug.Log("MessageBox " + showingId + " closed");
        // Cleared before onConfirm runs, so the callback can show another box.
        showingId = 0;
        if (onConfirm != null)
        {
            onConfirm();
        }
    }
}
