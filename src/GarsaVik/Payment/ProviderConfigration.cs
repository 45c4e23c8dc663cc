/*
 * Plain settings holder for a payment provider: provider code, credit card value, environment,
 * secret key and redirection URL, all strings with no validation.
 */
using System;

namespace GarsaVik.Payment
{
public class ProviderConfigration
{
    private string provider;
    public string Provider
    {
        get{ return this.provider;}
        set{ this.provider = value;}
    }

    private string cc;
    public string CreditCard
    {
        get{ return this.cc;}
        set{ this.cc = value;}
    }


    private string env;
    /// <summary>
    /// Nothing here ties this to the ENVIRONMENT codes in PaymentProviderInfo; any string is
    /// accepted.
    /// </summary>
    public string Environment
    {
        get{ return this.env;}
        set{ this.env = value;}
    }


    private string secretKey;
    public string SecretKey
    {
        get{ return this.secretKey;}
        set{ this.secretKey = value;}
    }

    private string rurl;
    public string RedirectionURL
    {
        get{ return this.rurl;}
        set{ this.rurl = value;}
    }

}
}
