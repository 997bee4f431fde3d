/// <summary>A room's score (MSGS2C_ROOMSTATISINFO.ucStageid), from D to SSS.</summary>
public enum ScoreType
{
    score_d = 1,
    score_c,
    score_b,
    score_a,
    score_s,
    score_ss,
    score_sss,
}
