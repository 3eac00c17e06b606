/*
 * Plain data record of a message id, nickname, score and image index, with defaults.
 */
using UnityEngine;

public class SinglePKInfo
{
    public int msgId = 0;
    public string nickName="";
    public int score=0;
    public int imageIndex=1;

}
