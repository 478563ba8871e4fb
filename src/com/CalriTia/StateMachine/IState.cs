namespace com.CalriTia.StateMachine
{
    /// <summary>
    /// A state of CStateMachine: initialised once on registration, entered and left as the stack
    /// changes, told when another state covers it or uncovers it, and updated each frame on top.
    /// </summary>
    public interface IState
    {
        void InitializeState();

        void UninitializeState();

        void UpdateState();

        void OnStateEnter();

        void OnStateLeave();

        void OnStateOverride();

        void OnStateResume();
    }
}
