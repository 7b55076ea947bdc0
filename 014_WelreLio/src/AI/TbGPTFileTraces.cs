/*
 * Holds two static lookup tables keyed by short lowercase language tags. One maps each tag to a
 * set of wildcard file patterns, and the other maps a tag to a single default file name. Both
 * dictionaries use the default case-sensitive string comparer, so a tag must match its casing
 * exactly.
 */
using System.Collections.Generic;

namespace WelreLio.AI;

public partial class TbGPTFileTraces
{
    /// <summary>
    /// Each value is a list of wildcard patterns, and every pattern ends with a semicolon.
    /// Extensions can appear under more than one tag, for example *.rb under both "rb" and "ruby".
    /// The initializer uses indexer assignment, so a repeated key such as "php" overwrites the
    /// earlier entry instead of throwing.
    /// </summary>
    static readonly Dictionary<string, string> FileMasks = new()
    {
        ["c"] = "*.c;*.h;",
        ["cpp"] = "*.c;*.cpp;*.cc;*.cxx;*.h;*.hpp;",
        ["cs"] = "*.cs;",
        ["js"] = "*.js;*.html;*.htm;*.jsx;*.tsx;",
        ["py"] = "*.py;",
        ["go"] = "*.go;",
        ["java"] = "*.java;",
        ["php"] = "*.php;",
        ["rs"] = "*.rs;",
        ["sh"] = "*.sh;",
        ["ts"] = "*.ts;",
        ["rb"] = "*.rb;",
        ["kt"] = "*.kt;",
        ["ino"] = "*.ino;*.cpp;",
        ["yml"] = "*.yaml;*.yml;",
        ["json"] = "*.json;",
        ["pic"] = "*.jpg;*.jpeg;*.png;*.webp;",
        ["toml"] = "*.toml;",
        ["txt"] = "*.txt;",
        ["php"] = "*.php;",
        ["ruby"] = "*.rb;*.erb;",
        ["swift"] = "*.swift;",
        ["typescript"] = "*.ts;*.tsx;",
        ["yaml"] = "*.yaml;*.yml;",
        ["makefile"] = "make*;*.mak;*.mk;",
        ["sql"] = "*.sql;*.mysql;*.pgsql;*.plsql;",
        ["scala"] = "*.scala;",
        ["clojure"] = "*.clj;*.cljc;*.cljs;*.edn;*.ednl;",
        ["lisp"] = "*.lisp;*.cl;*.lsp;*.cll;*.el;*.elc;",

        ["assembly"] = "*.asm;*.s;",
        ["assemblyx86"] = "*.asm;*.s;*.masm;*.x86;*.x86asm;",
        ["assemblyarm"] = "*.asm;*.s;*.arm;*.armasm;",
        ["assemblyx64"] = "*.asm;*.s;*.x64;*.x64asm;",

        ["h"] = "*.h;",
    };

    /// <summary>
    /// Every tag in FileMasks also has an entry here. "sharedpage", "page", "html" and "react"
    /// appear only in this table, and "sharedpage", "page", "html" and "js" all map to the same
    /// name, page.js.
    /// </summary>
    static readonly Dictionary<string, string> DefaultFileNames = new()
    {
        ["c"] = "ai_edit.c",
        ["cpp"] = "ai_edit.cpp",
        ["cs"] = "AIEdit.cs",
        ["js"] = "page.js",
        ["py"] = "ai_edit.py",
        ["go"] = "ai_edit.go",
        ["java"] = "AIEdit.java",
        ["php"] = "aiedit.php",
        ["rs"] = "ai_edit.rs",
        ["sh"] = "ai_edit.sh",
        ["ts"] = "AIEdit.ts",
        ["rb"] = "ai_edit.rb",
        ["kt"] = "AIEdit.kt",
        ["ino"] = "ai_edit.ino",
        ["yml"] = "ai_edit.yml",
        ["json"] = "ai_edit.json",
        ["pic"] = "ai_edit.png",
        ["toml"] = "ai_edit.toml",
        ["txt"] = "ai_edit.txt",
        ["ruby"] = "ai_edit.rb",
        ["swift"] = "ai_edit.swift",
        ["typescript"] = "ai_edit.ts",
        ["yaml"] = "ai_edit.yaml",
        ["makefile"] = "ai_edit.make",
        ["sql"] = "ai_edit.sql",
        ["scala"] = "ai_edit.scala",
        ["clojure"] = "ai_edit.clj",
        ["lisp"] = "ai_edit.lisp",
        ["sharedpage"] = "page.js",
        ["page"] = "page.js",
        ["html"] = "page.js",
        ["react"] = "ai_edit.tsx",

        ["assembly"] = "Assembly.asm",
        ["assemblyx86"] = "Assembly.x86.asm",
        ["assemblyarm"] = "Assembly.arm.asm",
        ["assemblyx64"] = "Assembly.x64.asm",

        ["h"] = "ai_edit.h",
    };
}
