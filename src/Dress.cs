/*
 * Holds one wearable's data: a name that is also a dictionary key, a texture, and numbers. The
 * constructor copies its thirteen arguments into the fields in the order id, intell, con, mean,
 * lvl, price, water, fire, death, air, earth.
 */
using UnityEngine;

public class Dress {
    public string name;
    public Texture2D tex;
    public int id;
    public int intell;
    public int con;
    public int mean;
    public int lvl;
    public int price;
    public int water;
    public int fire;
    public int death;
    public int air;
    public int earth;

    public Dress(string nam, Texture2D tx,int i, int inte, int co, int mea, int lv, int pric, int wate, int fir, int deat, int ai, int eart) {
        tex = tx;
        name = nam;
        id = i;
        intell = inte;
        con = co;
        mean = mea;
        lvl = lv;
        price = pric;
        water = wate;
        fire = fir;
        death = deat;
        air = ai;
        earth = eart;
    }
    

}
