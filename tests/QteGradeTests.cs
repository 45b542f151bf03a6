using UnityEngine;
using Xunit;
using static EQTEResultType;

/// <summary>
/// Each QTE panel grades the player's input by its function's bands (tables: functions 301-306).
/// The QTE starts at game time 1 s, so a script line at 1 + t acts t seconds into it; no line
/// means the time runs out. The grade is what the panel's callback gets and the result panel shows.
/// </summary>
[Collection("Engine")]
public class QteGradeTests
{
    static EQTEResultType? Grade(uint function, string script)
    {
        Boot.Start(script.Replace(';', '\n'));
        EngineLoop.RunSeconds(1);
        EQTEResultType? grade = null;
        QteMgr.QTEStart(TableData.Single.GetGameQteFunction(function), (f, r) => grade = r);
        EngineLoop.RunSeconds(5.5f);
        // PanelQteResult shows the grade's sign: result0-3 for FAIL, SAFE, FIRE, COOL.
        Assert.True(WindowMgr.instance.GetWindow("PanelQteResult").transform.Find("result" + (int)grade).gameObject.activeSelf);
        return grade;
    }

    [Theory]
    [InlineData("1.2 tap 480 320", FAIL)]
    [InlineData("1.7 tap 480 320", SAFE)]
    [InlineData("2.2 tap 480 320", FIRE)]
    [InlineData("3 tap 480 320", COOL)]
    [InlineData("3.6 tap 480 320", FIRE)]
    [InlineData("3.9 tap 480 320", FAIL)]
    [InlineData("", FAIL)]
    public void ClickIsGradedByWhenTheTapComes(string script, EQTEResultType expected)
    {
        Assert.Equal(expected, Grade(302, script));
    }

    [Theory]
    [InlineData("2 press 480 320 1", COOL)]
    [InlineData("2 press 480 320 0.5", FIRE)]
    [InlineData("1.3 press 480 320 1", SAFE)]
    [InlineData("1.1 press 480 320 1", FAIL)]
    [InlineData("2 press 480 320 1.5", FIRE)]
    [InlineData("2 press 480 320 1.9", SAFE)]
    [InlineData("2 press 480 320 2.5", FAIL)]
    [InlineData("", FAIL)]
    public void PressIsGradedByTheWorseOfPressAndRelease(string script, EQTEResultType expected)
    {
        Assert.Equal(expected, Grade(303, script));
    }

    [Theory]
    [InlineData(2, FAIL)]
    [InlineData(4, FIRE)]
    [InlineData(7, COOL)]
    public void MultiClickIsGradedByTheTapCount(int taps, EQTEResultType expected)
    {
        string script = "";
        for (int i = 0; i < taps; i++) script += (1.1 + 0.1 * i).ToString(System.Globalization.CultureInfo.InvariantCulture) + " tap 480 320;";
        Assert.Equal(expected, Grade(304, script));
    }

    [Theory]
    [InlineData("1.5 swipe up", COOL)]
    [InlineData("2.5 swipe up", FIRE)]
    [InlineData("3.5 swipe up", SAFE)]
    [InlineData("1.5 swipe down", FAIL)]
    [InlineData("1.5 swipe left", FAIL)]
    [InlineData("", FAIL)]
    public void SlideIsGradedByDirectionAndTime(string script, EQTEResultType expected)
    {
        Assert.Equal(expected, Grade(301, script));
    }

    [Theory]
    [InlineData("1.2 swipe up;1.6 swipe down", FAIL)]
    [InlineData("1.2 swipe up;1.6 swipe down;2 swipe up", FIRE)]
    [InlineData("1.2 swipe up;1.6 swipe down;2 swipe up;2.4 swipe down;2.8 swipe up", COOL)]
    public void MultiSlideIsGradedByDirectionTurns(string script, EQTEResultType expected)
    {
        Assert.Equal(expected, Grade(305, script));
    }

    [Theory]
    [InlineData("2 trace gestV", COOL)]
    [InlineData("2 trace gestO", FAIL)]
    [InlineData("", FAIL)]
    public void TraceIsGradedByTheRecognisedShape(string script, EQTEResultType expected)
    {
        Assert.Equal(expected, Grade(306, script));
    }
}
