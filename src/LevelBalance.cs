using UnityEngine;
using System;

// Параметры уровня
[System.Serializable]
public class LevelBalance {
    // индекс уровня - целое число
    public int index;
    // Скорость
    public float speed;
    // Время на уровне
    public int time;
    // Очки
    public int score;

    // Строка с параметрами уровня, выделенными цветом
    public override string ToString() {
    // Rich-text tags colour the output in the Unity console.
    return String.Format("<color=green>Level</color> index:<color=yellow>{0}</color> speed:<color=yellow>{1}</color> time:<color=yellow>{2}</color> score:<color=yellow>{3}</color>",
      index, speed, time, score);
    }
}
