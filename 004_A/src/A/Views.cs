using ZenleRex.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    // The forms views of the main window: the federal one (A) and one per province or territory,
    // each over its catalog of ZenleRex.Forms.
    public class A : Q { public A(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexFedForms(d, null, w, h)) { } }
    public class YP : EP { public YP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexOnForms(d, null, w, h)) { } }
    public class K : EP { public K(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexABForms(d, null, w, h)) { } }
    public class R : EP { public R(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexBCForms(d, null, w, h)) { } }
    public class VP : EP { public VP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexNLForms(d, null, w, h)) { } }
    public class BP : EP { public BP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexPEIForms(d, null, w, h)) { } }
    public class IP : EP { public IP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexNSForms(d, null, w, h)) { } }
    public class PP : EP { public PP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexNBForms(d, null, w, h)) { } }
    public class LP : EP { public LP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexQCForms(d, null, w, h)) { } }
    public class OP : EP { public OP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexMBForms(d, null, w, h)) { } }
    public class XP : EP { public XP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexSKForms(d, null, w, h)) { } }
    public class UP : EP { public UP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexNWTForms(d, null, w, h)) { } }
    public class GP : EP { public GP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexYTForms(d, null, w, h)) { } }
    public class ZP : EP { public ZP(TaxEngineManager d, RP p, int w, int h) : base(d, p, w, h, () => new ZenleRexNUForms(d, null, w, h)) { } }
}
