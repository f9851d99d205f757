/*
 * Moves two cubes by the same relative offset over one second, looping back and forth forever: one
 * uses the DOMove shortcut, the other uses DOTween.To with a getter and a setter.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{

    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        // DOTweenの初期化。ログ出力をErrorsOnlyに設定します。
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

         // Tween開始
         // ①cubeAを現在位置から相対的に(-2,2,0)だけ1秒かけて動かし、Yoyoでループ(往復処理)させるTweenを作る
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        // ②cubeBを汎用のDOTween.Toで同じように動かし、YoyoでループさせるTweenを作る
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
