// The order matters: AnimalBotController's animation speed is (int)state / 2
public enum BotState
{
    Idle,
    Walk,
    Run,
    Attack,
    Death
}

// Each type's prefab is Resources/Bots/Bot + its name
public enum BotType
{
    Boar,
    Wolf,
    Fish
}

public enum BotAggressiveness
{
    Calm,
    Aggressive,
    Weak,
    Flee
}
