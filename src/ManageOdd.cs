/*
 * Validates a play-field odds request and stores its pick position, game notifications and start
 * time, then sends it with SendPlayFieldRequest.GetOdds using a private callback. When the reply
 * arrives, GetOddListener stores it and passes this instance to the caller's delegate. The caller
 * then reads OddResponse, Pp, Gn and RequestTime from that object. Each GetOdd call overwrites the
 * state left by the previous one.
 */
using UnityEngine;
using System;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;

public class ManageOdd
{
    private GameNotifications gn;
    private string pp;
    private long requestTime;

    private HTTPResponse response;
    private OddResponseDelegate listener;

    public GameNotifications Gn
    {
        get { return gn; }
    }

    public string Pp
    {
        get { return pp; }
    }

    public long RequestTime
    {
        get { return requestTime; }
    }

    public HTTPResponse OddResponse
    {
        get { return response; }
    }

    public delegate void OddResponseDelegate(ManageOdd mOdd);

    public void GetOdd(PlayFieldRequest pfReq, OddResponseDelegate cbListener)
    {
        // Every check throws OddException before any field is assigned, so a rejected request
        // leaves the previous state unchanged.
        if (pfReq.pp == null || pfReq.pp.Length <= 0)
        {
            throw new OddException("pick position is null or empty");
        }

        if (pfReq.pc == null || pfReq.pc.Length <= 0)
        {
            throw new OddException("pick category is null or empty");
        }

        if (cbListener == null)
        {
            throw new OddException("call back listener is not set");
        }

        // A pick type is required only for the "PP" category; other categories pass with any pt.
        if (pfReq.pc.Equals("PP"))
        {
            if (pfReq.pt == null || pfReq.pt.Length <= 0)
            {
                throw new OddException("pick type is null or empty for prop picks");
            }

            pfReq.pt = pfReq.pt;
        }

        this.pp = pfReq.pp;
        this.gn = pfReq.gn;
        this.listener = cbListener;

        // The start time is local time in 100-nanosecond ticks, taken just before sending.
        this.requestTime = DateTime.Now.Ticks;
        // While the local-test flag is set no request is sent, so the delegate is not called for
        // this request.
        if (!Constants.isTestLocal)
        {
            SendPlayFieldRequest.GetOdds(pfReq, GetOddListener);

        }
    }

    private void GetOddListener(HTTPResponse res)
    {
        // The response is stored before the delegate runs so the callback can read it through
        // OddResponse.
        response = res;
        listener.Invoke(this);
    }
}
