namespace CompilerGenerated { public delegate void r(); }
