/*
 * Declares the three accounting scopes that statistics code can select between.
 */
namespace Pas_Stat
{
    /// <summary>
    /// 核算科目的适用范围：门诊（O_FLG）、住院（I_FLG）、综合（C_FLG）。
    /// </summary>
    public enum Acc_Type
    {
        accO,
        accI,
        accC
    }
}
