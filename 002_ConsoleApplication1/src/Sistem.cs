/*
 * An empty coupled model whose constructor only passes its name to the base class.
 */
using DEVSsharp;

namespace ConsoleApplication1
{
    class Sistem : Coupled
    {
        public Sistem(string name) : base(name)
        {

        }  
    }
}
