/*
 * Read-only snapshot of one store product, filled once through the constructor. Every value, price
 * included, is kept as the string it was given.
 */
using UnityEngine;

public class PurchaseProduct
{
    private string _identifier;
    private string _title;
    private string _description;
    private string _price;
    private string _currencySymbol;
    private string _currencyCode;
    private string _formattedPrice;

    /// <summary>
    /// Arguments are positional strings, so callers must keep this order: identifier, title,
    /// description, price, currency symbol, currency code, formatted price.
    /// </summary>
    public PurchaseProduct(string identifier, string title, string description, string price,
        string currencySymbol, string currencyCode, string formattedPrice)
    {
        _identifier = identifier;
        _title = title;
        _description = description;
        _price = price;
        _currencySymbol = currencySymbol;
        _currencyCode = currencyCode;
        _formattedPrice = formattedPrice;
    }

    /// <summary>
    /// GetProduct in the purchase manager matches on this value.
    /// </summary>
    public string identifier
    {
        get { return _identifier; }
    }

    public string title
    {
        get { return _title; }
    }

    public string description
    {
        get { return _description; }
    }

    public string price
    {
        get { return _price; }
    }

    public string currencySymbol
    {
        get { return _currencySymbol; }
    }

    public string currencyCode
    {
        get { return _currencyCode; }
    }

    public string formattedPrice
    {
        get { return _formattedPrice; }
    }
}
