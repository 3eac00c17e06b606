/*
 * Serializable holder pairing a GameObject with an Image, assignable in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;
using DG.Tweening;
using UnityEngine.EventSystems;

[Serializable]
public class WheelDeng
{
    public GameObject BigWheelDengObj;
    public Image dengSprite;
}
