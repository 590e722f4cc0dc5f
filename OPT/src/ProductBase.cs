/*
 * Holds the shared state of a part: its step, a processing flag set by StartProduce, and a
 * remaining-time counter. Finish sets the step to End and marks the part finished.
 */
namespace OPT
{
    /// <summary>
    /// 零件
    /// </summary>
    class ProductBase
    {
        public bool IsFinished { get { return _IsFinished; } }

        protected bool IsProcessing = false;
        protected WorkingStep _Step = WorkingStep.NotBegin;
        public virtual WorkingStep Step { get { return _Step; } protected set { } }
        protected bool _IsFinished = false;
        protected int NeedTime = 0;

        public void StartProduce()
        {
            IsProcessing = true;
        }

        public virtual void Move()
        {

        }
        
        public virtual void Finish()
        {
            _Step = WorkingStep.End;
            _IsFinished = true;
        }
    }
}
