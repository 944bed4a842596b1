using System;
using UnityEngine;

namespace Fancy.Mob.Internal
{
    [System.Serializable]
    public class AndroidEditorSettings
    {
        /// <summary>
        /// 模板中带 {{TEMPLATE_XXX}}标记是需要由工具查询替换为真实的 SDK 库名。
        /// </summary>
        public TextAsset manifest;
        
        /// <summary>
        /// 模板中带 {{TEMPLATE_XXX}}标记是需要由工具查询替换为真实的 SDK 库名。
        /// </summary>
        public TextAsset gradleTemplate;
    }
}
