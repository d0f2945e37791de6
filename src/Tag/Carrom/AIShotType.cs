namespace Tag.Carrom
{
    public enum AIShotType
    {
        /// <summary>
        /// NONE is 0, so an unset AIShotType means no shot. The rest count up from DIRECT_POCKET =
        /// 1, so reordering members changes their numeric values.
        /// </summary>
        NONE=0,
        /// <summary>
        /// AI will try to hit coin to pocket normally.
        /// </summary>
        DIRECT_POCKET=1,
        /// <summary>
        /// If AI is not able to hit coin to pocket due to obstacles it will do coarse chance shot.
        /// </summary>
        NEARLY_POSSIBLE_DIRECT_POCKET,
        /// <summary>
        /// If AI is going to hit among two objects and that will cause coin to pocket all together then it  will try latter option.
        /// </summary>
        THIRD_POCKET,
        /// <summary>
        /// If AI is not able to hit coin to pocket by hitting direct, then it will try to hit to line/wall in such a manner that it will cause avertible shot.
        /// </summary>
        REBOUNCE_POCKET,
        /// <summary>
        /// If AI is going to hit among two objects and that will cause coin to pocket all together then it  will try latter option.
        /// </summary>
        NEARLY_POSSIBLE_REBOUNCE_POCKET,
        /// <summary>
        /// AI will try to hit coin which is in pocket to follow after striker hit to avoid mistake shot of miss hit.
        /// </summary>
        FOLLOW_POCKET,
        /// <summary>
        /// AI will try hit direct by its own coin which is in pocket to follow .
        /// </summary>
        JUST_HIT_MY_COIN,


    }
}
