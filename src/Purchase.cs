/*
 * Product id with an optional receipt, both fixed at construction. Implicit conversions let a
 * plain string stand for a Purchase and back, with the receipt null when built from a string.
 */
using UnityEngine;

public class Purchase
{
    private string _id;
    private string _receipt;

    public Purchase(string id)
    {
        _id = id;
    }

    public Purchase(string id, string receipt)
    {
        _id = id;
        _receipt = receipt;
    }

    public string id
    {
        get { return _id; }
    }

    public string receipt
    {
        get { return _receipt; }
    }

    public static implicit operator Purchase(string value)
    {
        return new Purchase(value);
    }

    public static implicit operator string(Purchase value)
    {
        return value.id;
    }
}
