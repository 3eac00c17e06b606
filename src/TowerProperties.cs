/*
 * Serializable holder pairing four cooldown icons with their cooldown times, each defaulting to 2.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TowerProperties
{
	public UISprite MissileCdIcon;
	public UISprite SuperShieldCdIcon;
	public UISprite SuperBombCdIcon;
	public UISprite MonsterMissileCdIcon;
	public float MissileCD = 2;
	public float SuperShieldCD = 2;
	public float SuperBombCD = 2;
	public float MonsterMissileCD = 2;
}
