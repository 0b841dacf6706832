/*
 * Fills quest-goal and mode-name labels with English or Chinese strings. Awake collects the "text"
 * child of each Tasks object into questTitles, and Start then applies Chinese. questTitles stays
 * null until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public static UIController instance;
    public List<Sprite> levelmode_Textures;
    public List<string> levelmode_QuestTitles; //任务目标
    public List<string> levelmode_QuestTitles_zh;
    public List<GameObject> Tasks;
    private List<Text> questTitles;
    public List<Text> mode;
    public List<string> modeName_En;
    public List<string> modeName_Zh;

    private List<Text> GetQuestTitle()
    {
        var texts = new List<Text>();

        foreach (var item in Tasks) //每个#+任务数字---任务
        {
            // Transform.Find returns null when there is no child named "text", and the chained
            // call then throws.
            texts.Add(item.transform.Find("text").gameObject.GetComponent<Text>()); //获取每个任务的描述（任务目标）
        }

        return texts;
    }
    private void Awake()
    {
        instance = this;
        questTitles = GetQuestTitle();
    }

    void Start()
    {
        SetQuestTitle(Managers.Localization.LanguageType.Zh);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowBanner()
    {
        CytarenSdk.Instance.ShowBannerBottom(); //启用底部广告
    }

    /// <summary>
    /// 设置任务文本 
    /// </summary>
    public void SetQuestTitle(Managers.Localization.LanguageType languageType)
    {
        switch (languageType)
        {
            case Managers.Localization.LanguageType.En:
                // Labels and strings are paired by index, so the string list needs at least as
                // many entries as there are labels; extra strings are ignored.
                int i = 0;
                foreach (var item in questTitles)
                {
                    item.text = levelmode_QuestTitles[i];
                    i++;
                }

                i = 0;
                // For example, three mode labels with only two names set two labels, then the
                // third index throws ArgumentOutOfRangeException.
                foreach (var item in mode)
                {
                    item.text = modeName_En[i];
                    i++;
                }

                break;
            // Mirrors the English branch with the Chinese lists; any other language value leaves
            // every label unchanged.
            case Managers.Localization.LanguageType.Zh:
                int j = 0;
                foreach (var item in questTitles)
                {
                    item.text = levelmode_QuestTitles_zh[j];
                    j++;
                }

                j = 0;
                foreach (var item in mode)
                {
                    item.text = modeName_Zh[j];
                    j++;
                }

                break;
        }
    }
}
