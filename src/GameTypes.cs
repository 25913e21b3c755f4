/*
 * Shared enums and serializable records for the game. Several enum orders act as indices into
 * lists elsewhere, so a reorder changes which element is picked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum ButtonType
{
	eBearIdeaFast,
	eBearCollide
}

/// <summary>
/// C_WindowController casts this to an index into ml_Windows, so TrueBear is element 0, and the
/// list must follow this order.
/// </summary>
public enum WindowType
{
	TrueBear,
	TracCkllindow,
	CrystallShopWindow
}

/// <summary>
/// The four power-up kinds, in the order of C_PowerUpManager.powerType.
/// </summary>
public enum TypeCrystales
{
	Green,
	Blue,
	Orange,
	Red
}

public enum TypeElement
{
	Bear,
	Crystall,
	Jar
}

public static class BearTypes
{
	public const int Ziren = 0;
}

/// <summary>
/// C_SaveData keeps m_lvlPUp, m_IsBuy, m_IsActive and priceIdea; priceIdea goes through an
/// invariant-culture string.
/// </summary>
[Serializable]
public class SkillsItemShopSerial
{
	public float price;
	public decimal priceIdea;
	public int m_lvlPUp;
	public int m_maxLvl;
	public int typeOfBear;
	public bool m_IsActive;
	public bool m_IsBuy;
	public float m_TimeToRepeat;
	public float m_TimeDalay;
}

[Serializable]
public class BearSerial
{
	public int m_BearType;
	public decimal m_BearIPS;
	public bool isBusy;
	public bool isChoiseToCollide;
	public float timedalaytion;
}

[Serializable]
public class BorderOffset
{
	public float left;
	public float right;
	public float top;
	public float bottom;
}

[Serializable]
public class PoolElementSettings
{
	public TypeElement type;
	public Transform parent;
	public List<PoolElement> elements = new List<PoolElement>();
}

[Serializable]
public class PoolElement
{
	public GameObject prefab;
	public int countElements;
}

public enum BookPage
{
	Primitive,
	Antiquity,
	MiddleAges,
	Renaissance,
	Century20
}

public enum BType
{
	Sound
}

[Serializable]
public class PageButton
{
	public BookPage page;
	public GameObject buttonsParent;
	public List<BookButton> buttons = new List<BookButton>();
}

[Serializable]
public class BookButton
{
	public BType type;
	public Button button;
}
