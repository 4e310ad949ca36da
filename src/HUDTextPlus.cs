using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating text (damage, heal, gold) under an anchor: it rises, fades and destroys itself.
/// </summary>
public class HUDTextPlus : MonoBehaviour
{
    const float LifeTime = 1f;
    const float RiseSpeed = 1f;

    // By style: 0 damage, 1 heal, 2 gold gained, 3 gold spent.
    static readonly Color[] styleColors = { Color.red, Color.green, new Color(1f, 0.92f, 0.016f), Color.white };

    Text text;
    float delay;
    float time;

    public static HUDTextPlus CreateText(Transform anchor)
    {
        GameObject go = new GameObject("HUDTextPlus");
        go.transform.SetParent(anchor, false);
        HUDTextPlus hudText = go.AddComponent<HUDTextPlus>();
        hudText.text = go.AddComponent<Text>();
        hudText.text.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
        return hudText;
    }

    /// <summary>
    /// Shows content after delay seconds.
    /// </summary>
    public void Play(string content, float delay, int style, int fontSize)
    {
        text.text = content;
        text.color = styleColors[style];
        text.fontSize = fontSize;
        text.enabled = delay <= 0;
        this.delay = delay;
        time = 0;
        Destroy(gameObject, delay + LifeTime);
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time < delay)
        {
            return;
        }
        text.enabled = true;
        transform.localPosition += Vector3.up * RiseSpeed * Time.deltaTime;
        Color color = text.color;
        color.a = 1f - (time - delay) / LifeTime;
        text.color = color;
    }
}
