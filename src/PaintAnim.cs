/*
 * Covers the canvas with stripes of a sliced sprite and tweens them in or out according to the
 * name passed to Play. The "enter", "exitToPlay" and "enterFromPlay" cases destroy the previous
 * stripes, build a new row of columns across the parent Canvas width and move them into place.
 * "exit" only moves the stripes left in upImag and downImag by the last build, so with no earlier
 * build it does nothing. Any other name is ignored.
 */
using UnityEngine;
using SYVORIX.UIFrame;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PaintAnim : MonoBehaviour, IAY_AnimClip
{
    [SerializeField] private Sprite m_Sprite;
    [SerializeField] private Color m_BgColor;
    [SerializeField] private float m_ColumnWidth = 120;
    private Vector3 origPos = Vector3.zero;

    private bool canvasSizeCached = false;
    private Vector2 _canvasSize = Vector2.zero;
    /// <summary>
    /// The parent Canvas size is read once on first use and reused after that, so later changes to
    /// the canvas size are not seen.
    /// </summary>
    private Vector2 canvasSize
    {
        get
        {
            if (!canvasSizeCached)
            {
                var canvas = GetComponentInParent<Canvas>();
                var canvasRect = (canvas.transform as RectTransform).rect;
                _canvasSize = new Vector2(canvasRect.width, canvasRect.height);
                canvasSizeCached = true;
            }
            return _canvasSize;
        }
    }
    private List<GameObject> upImag = new List<GameObject>();
    private List<GameObject> downImag = new List<GameObject>();

    private Image AddImage(Transform parent, Sprite sprite, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        Image image = go.AddComponent<Image>();
        image.sprite = sprite;
        image.type = Image.Type.Sliced;
        // Every stripe is m_ColumnWidth wide and 3500 units tall, whatever the canvas height.
        image.rectTransform.sizeDelta = new Vector2(m_ColumnWidth, 3500);
        return image;
    }

    public void Play(string animName)
    {
        if (animName == "enter")
        {
            // Destroying the old stripes first keeps repeated plays from stacking columns.
            upImag.ForEach(go => Destroy(go));
            downImag.ForEach(go => Destroy(go));
            upImag.Clear();
            downImag.Clear();
            // The canvas width in columns is cut to one decimal, rounded up and doubled. A
            // 1000-wide canvas with 120-wide columns gives 8.33, then 8.3, then 9, then 18
            // columns; 961 gives 8.008, then 8.0, so 8 and then 16.
            int columnCount = Mathf.CeilToInt(Mathf.FloorToInt(canvasSize.x / m_ColumnWidth * 10) / 10f) * 2;
            // Starts x so the row is centered on zero: 18 columns of 120 run from -1020 to 1020.
            Vector2 pos = new Vector2(-m_ColumnWidth * (columnCount - 1) / 2, 0);
            for (int i = 0; i < columnCount; i++)
            {
                Image image = AddImage(transform, m_Sprite, "Img_" + i);
                image.color = m_BgColor;
                // Even columns start above at 1800 and go into upImag; odd ones start below at
                // -1800 and go into downImag, so neighbouring stripes slide in from opposite
                // sides.
                if (i % 2 == 0)
                {
                    pos.y = 1800;
                    upImag.Add(image.rectTransform.gameObject);
                }
                else
                {
                    pos.y = -1800;
                    downImag.Add(image.rectTransform.gameObject);
                }
                (image.transform as RectTransform).anchoredPosition = new Vector2(pos.x, pos.y);
                pos.x = pos.x + m_ColumnWidth;
            }
            // Tilts the whole row by -30 degrees about z. The other cases do not reset this, so
            // stripes built later keep whatever rotation was last set.
            transform.localRotation = Quaternion.Euler(0, 0, -30);
            for (int i = 0; i < upImag.Count; i++)
            {
                AY_Tween.MoveTo(upImag[i], AY_Tween.Hash("time", 0.3f, "y", 0, "islocal", true, "easetype", AY_Tween.EaseType.easeInSine));
            }
            for (int i = 0; i < downImag.Count; i++)
            {
                AY_Tween.MoveTo(downImag[i], AY_Tween.Hash("time", 0.3f, "y", 0, "islocal", true, "easetype", AY_Tween.EaseType.easeInSine));
            }
        }
        else if (animName == "exit")
        {
            // Sends the upper stripes up to 3500 and the lower ones down to -3500 over 0.5
            // seconds.
            for (int i = 0; i < upImag.Count; i++)
            {
                AY_Tween.MoveTo(upImag[i], AY_Tween.Hash("time", 0.5f, "y", 3500, "islocal", true, "easetype", AY_Tween.EaseType.easeInCirc));
            }
            for (int i = 0; i < downImag.Count; i++)
            {
                AY_Tween.MoveTo(downImag[i], AY_Tween.Hash("time", 0.5f, "y", -3500, "islocal", true, "easetype", AY_Tween.EaseType.easeInCirc));
            }
        }
        else if (animName == "exitToPlay")
        {
            upImag.ForEach(go => Destroy(go));
            downImag.ForEach(go => Destroy(go));
            upImag.Clear();
            downImag.Clear();
            int columnCount = Mathf.CeilToInt(Mathf.FloorToInt(canvasSize.x / m_ColumnWidth * 10) / 10f) * 2;
            Vector2 pos = new Vector2(-m_ColumnWidth * (columnCount - 1) / 2, 0);
            for (int i = 0; i < columnCount; i++)
            {
                Image image = AddImage(transform, m_Sprite, "Img_" + i);
                image.color = m_BgColor;
                // Here every column goes into upImag with its pivot on its bottom edge. Each
                // starts at 830 and drops to -980 after its own random delay of up to 0.1 seconds.
                pos.y = 830;
                upImag.Add(image.rectTransform.gameObject);
                (image.transform as RectTransform).pivot = new Vector2(0.5f, 0);
                (image.transform as RectTransform).anchoredPosition = new Vector2(pos.x, pos.y);
                pos.x = pos.x + m_ColumnWidth;
            }
            for (int i = 0; i < upImag.Count; i++)
            {
                var delayTime = UnityEngine.Random.Range(0f, 0.1f);
                AY_Tween.MoveTo(upImag[i], AY_Tween.Hash("time", 0.4f, "y", -980, "islocal", true, "delay", delayTime > 0 ? delayTime : 0, "easetype", AY_Tween.EaseType.easeOutBack));
            }
        }
        else if (animName == "enterFromPlay")
        {
            upImag.ForEach(go => Destroy(go));
            downImag.ForEach(go => Destroy(go));
            upImag.Clear();
            downImag.Clear();
            int columnCount = Mathf.CeilToInt(Mathf.FloorToInt(canvasSize.x / m_ColumnWidth * 10) / 10f) * 2;
            Vector2 pos = new Vector2(-m_ColumnWidth * (columnCount - 1) / 2, 0);
            for (int i = 0; i < columnCount; i++)
            {
                Image image = AddImage(transform, m_Sprite, "Img_" + i);
                image.color = m_BgColor;
                // Mirrors exitToPlay: the pivot is on the top edge, and columns start at -960 and
                // rise to 960.
                pos.y = -960;
                upImag.Add(image.rectTransform.gameObject);
                (image.transform as RectTransform).pivot = new Vector2(0.5f, 1);
                (image.transform as RectTransform).anchoredPosition = new Vector2(pos.x, pos.y);
                pos.x = pos.x + m_ColumnWidth;
            }
            for (int i = 0; i < upImag.Count; i++)
            {
                var delayTime = UnityEngine.Random.Range(0f, 0.1f);
                AY_Tween.MoveTo(upImag[i], AY_Tween.Hash("time", 0.4f, "y", 960, "islocal", true, "delay", delayTime > 0 ? delayTime : 0, "easetype", AY_Tween.EaseType.easeOutBack));
            }
        }
    }
}
