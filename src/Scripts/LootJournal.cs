/*
 * Shows a short list of timed text lines in a child Text component. AddText stamps each message
 * with baseTime seconds. A repeating SlowUpdate, run every slowUpdateRate seconds, counts each
 * message down, rebuilds the text from the messages still alive, and hides the journal once none
 * are left.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour
{
    public float baseTime = 5;
    public float slowUpdateRate = 1;
    private List<LootMessage> _messages;
    private Text _text;

    public List<LootMessage> messages
    {
        get
        {
            // The list is created lazily, so AddText works even if it is called before Start.
            if (_messages == null)
            {
                _messages = new List<LootMessage>();
            }
            return _messages;
        }
    }
    public Text text
    {
        get
        {
            if (_text == null)
            {
                // The Text is found among the children on first use and then cached.
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }
    void Start()
    {
        if (messages.Count > 0)
        {
            messages.Clear();
        }
        foreach (var m in messages)
        {
            m.time = baseTime;
        }
        // The first tick comes after slowUpdateRate seconds and then repeats at that interval.
        InvokeRepeating("SlowUpdate", slowUpdateRate, slowUpdateRate);
    }


    void SlowUpdate()
    {
        // Nothing happens while the object is inactive, so messages neither count down nor expire
        // while the journal is hidden.
        if (gameObject.activeInHierarchy)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < messages.Count; i++)
            {
                messages[i].time -= slowUpdateRate;
                if (messages[i].time > 0)
                {
                    sb.AppendLine(messages[i].text);
                }
                else
                {
                    messages.RemoveAt(i);
                    // After RemoveAt, the next message shifts into index i, so i is stepped back
                    // to avoid skipping it. For example, with baseTime 5 and a rate of 1, a
                    // message is shown for four ticks and removed on the fifth.
                    i--;
                }
            }
            if (messages.Count > 0)
            {
                text.text = sb.ToString();
            }
            else
            {
                Hide();
            }
        }
    }
    public void Hide()
    {
        messages.Clear();
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets the journal active or inactive before adding the message. Passing false stores the
    /// message, but SlowUpdate then skips it until the object is active again.
    /// </summary>
    public void AddText(string str, bool on)
    {
        gameObject.SetActive(on);
        AddText(str);
    }
    public void AddText(string str)
    {
        messages.Add(new LootMessage(str, baseTime));
        // Runs an immediate tick so the new line appears at once. That tick also takes one
        // slowUpdateRate off every message, the new one included.
        SlowUpdate();
    }
}

public class LootMessage
{
    public string text;
    public float time;
    public LootMessage() { }
    public LootMessage(string txt, float tm)
    {
        text = txt;
        time = tm;
    }
}
