/*
 * A plain holder of three integer properties; it has no parsing method.
 */
using UnityEngine;

public class Shop_Data {
    public int id { get; set; }
    public int type { get; set; }
    public int sub_type { get; set; }
}
