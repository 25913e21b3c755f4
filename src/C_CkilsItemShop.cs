/*
 * Serializable shop entry pairing a timer label and two price displays with its saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
[Serializable]
public class C_CkilsItemShop
{

    public Text Timer;
    public C_Price priceIdea;
    public C_Price priceCry;
    public  SkillsItemShopSerial m_data=new SkillsItemShopSerial();
    C_CkilsItemShop(float price)
    {
        m_data.price = price;
    }
    public C_CkilsItemShop()
    {
    }

}
