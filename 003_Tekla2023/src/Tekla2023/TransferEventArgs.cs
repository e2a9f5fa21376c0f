/*
 * Event data naming a source, a target and a message for a transfer; the constructor sets all
 * three through the setters, and because those setters are public, any handler can overwrite the
 * values other handlers then read.
 */
using System;







public sealed class TransferEventArgs : EventArgs

{

    private string _source;



    private string _target;



    private string _message;



    public TransferEventArgs(string source, string target, string message)

    {

        SetSource(source);

        SetTarget(target);

        SetMessage(message);

    }





    public string GetSource()

    {

        return _source;

    }



    public void SetSource(string value)

    {

        _source = value;

    }



    public string GetTarget()

    {

        return _target;

    }



    public void SetTarget(string value)

    {

        _target = value;

    }



    public string GetMessage()

    {

        return _message;

    }



    public void SetMessage(string value)

    {

        _message = value;

    }

}
