/*
 * Static combo values and a handler reference, shared across the program.
 */
using UnityEngine;

public static class ComboManager {

    public static float comboMultiplier;
    public static int totalCombo;
    public static ComboHandler comboHandler;

}
