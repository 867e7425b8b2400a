/// <summary>
/// Empty state that uses BaseState's default Enter, Update and Exit.
/// </summary>
public class RunState : BaseState
{

}
