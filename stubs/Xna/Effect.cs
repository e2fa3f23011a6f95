// Stand-in for XNA Game Studio 3.1: Effect, EffectParameter, EffectTechnique and EffectPass of
// Microsoft.Xna.Framework.Graphics. A plain stand-in for the renderer's shader stage: shaders can't
// be compiled here, so an effect read from its .fx file exposes the parameters that file declares
// and keeps the values set on them, and Begin/End apply no shader: what is drawn between them
// reaches the target as it is.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect
    {
        static readonly Regex declaration = new Regex(@"^\s*(?:uniform\s+)?(?:float[1-4]?|int|bool|texture)\s+(\w+)\s*[;:=]");

        /// <summary>
        /// Declarations outside braces are the effect's parameters.
        /// </summary>
        internal Effect(string source)
        {
            Parameters = new EffectParameterCollection();
            CurrentTechnique = new EffectTechnique();
            int depth = 0;
            foreach (string line in Regex.Replace(source, @"//.*", "").Split('\n'))
            {
                Match match = declaration.Match(line);
                if (depth == 0 && match.Success)
                    Parameters.Add(match.Groups[1].Value);
                depth += line.Split('{').Length - line.Split('}').Length;
            }
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechnique CurrentTechnique { get; private set; }

        public void Begin() { }
        public void End() { }
    }

    public class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        internal void Add(string name) { parameters[name] = new EffectParameter(); }

        /// <summary>
        /// Null for a name the effect doesn't declare.
        /// </summary>
        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                return parameters.TryGetValue(name, out parameter) ? parameter : null;
            }
        }
    }

    public class EffectParameter
    {
        object value;

        public void SetValue(float value) { this.value = value; }
        public void SetValue(Vector2 value) { this.value = value; }
        public void SetValue(Texture2D value) { this.value = value; }

        public float GetValueSingle() { return (float)value; }
        public Vector2 GetValueVector2() { return (Vector2)value; }
    }

    public class EffectTechnique
    {
        public EffectTechnique() { Passes = new[] { new EffectPass() }; }

        public EffectPass[] Passes { get; private set; }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }
}
