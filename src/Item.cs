/*
 * A plain property bag for an item, holding an id, a name, stats, lvl, price, three school values
 * and a type string. It has no behavior.
 */
using UnityEngine;

public class Item  {

    public int Id { get; set; }

    public string Name { get; set; }

    public int intell { get; set; }
    public int wisdom { get; set; }
    public int str { get; set; }
    public int lvl { get; set; }
    public int price { get; set; }
    public int fire { get; set; }
    public int air { get; set; }
    public int earth { get; set; }
    public string type { get; set; }
}
