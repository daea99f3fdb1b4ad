using System;

/// <summary>
/// Creates a buff that modifies enemies' buff modifiers according to the difficulty settings.
/// </summary>
[Serializable]
public static class DifficultySetting
{
    /// <summary>
    /// Normal, and any value not listed, keeps every modifier at 1, so enemies are unchanged.
    /// </summary>
    public static Buff GetEnemyBuffForDifficulty()
    {
        BuffModifiers mod = new BuffModifiers(1, 1, 1, 1, 1, 1, 1, 1);

        // The difficulty is read at call time. Buffs created earlier keep their values.
        switch (SettingManager.inst.settings.difficulty)
        {
            case enDifficulty.Easy:
                // hp, armor and crippling resistance stay 1 in every setting. Difficulty only
                // changes damage, elemental values and resistances.
                mod = new BuffModifiers(
                    0.9f, //damage
                    1, //hp
                    1, //armor
                    .7f, //ele mult
                    1.1f, //ele res mult
                    1, //crippling res mult
                    0.8f, //magic resist
                    0.8f //phys resist
                );
                break;
            case enDifficulty.Normal:
                break;
            case enDifficulty.Hard:
                mod = new BuffModifiers(
                    1.1f, //damage
                    1, //hp
                    1, //armor
                    1.5f, //ele mult
                    .9f, //ele res mult
                    1, //crippling res mult
                    1.1f, //magic resist
                    1.1f //phys resist
                );
                break;
            case enDifficulty.Insane:
                mod = new BuffModifiers(
                    1.2f, //damage
                    1, //hp
                    1, //armor
                    2, //ele mult
                    .8f, //ele res mult
                    1, //crippling res mult
                    1.2f, //magic resist
                    1.2f //phys resist
                );
                break;
        }

        return new GenericModifierBuff(mod, true);
    }
}
