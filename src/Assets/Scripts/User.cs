/*
 * Serializable player record: identity, cash, booster, medal and item box counts, and ten shot
 * levels, which scripts such as Shot4Script read.
 */
using System;

// 플레이어 정보 (서버 apiUser, data.sav)
[Serializable]
public class User
{
    public int idx;
    public string displayName;
    public int cash;
    public int booster;
    public int medal;
    public int itemBox;
    public int shot1Level;
    public int shot2Level;
    public int shot3Level;
    public int shot4Level;
    public int shot5Level;
    public int shot6Level;
    public int shot7Level;
    public int shot8Level;
    public int shot9Level;
    public int shot10Level;
}
