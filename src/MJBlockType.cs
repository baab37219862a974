/// <summary>
/// Effect Main.LanPaiAnimation plays, by the int its callers pass: 0 the hint text (chi/peng offer),
/// 1 peng (PengOrGaneFlash type 0), 2 gang (type 3), 3 the win on a robbed kong (qiangHu), and on a
/// win the dian-pao effects picked at random from 3..9 (7..9 when the fan product is 4 or more).
/// </summary>
public enum MJBlockType
{
    qingYiSe = 0,
    peng = 1,
    gang = 2,
    ziMo = 3,
    dianPao = 4,
    dianPaoQiangGangHu = 5,
    dianPaodianGang = 6,
    dianPaopeng = 7,
    dianPaoan = 8,
    dianPaoqinyiseHu = 9,
}
