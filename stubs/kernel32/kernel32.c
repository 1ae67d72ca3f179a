/* Stand-in for the five Windows kernel32 INI functions that Ini_File_Manager imports
   (GetPrivateProfileString, WritePrivateProfileString, GetPrivateProfileSectionNames,
   GetPrivateProfileInt, GetPrivateProfileSection), built into libkernel32.so and reached through the
   dllmaps in App.config. ANSI strings with Windows semantics: a missing file, section or key gives the
   default, section and key names compare case-insensitively, lists come back NUL-separated with a
   double NUL at the end, and '\' in a file path is a path separator. The program always passes a full
   path (the exe's directory + "\\Name.INI", or a file dialog's choice), so the path is used as given. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* One trimmed line of the file: a "[Section]" header, a "Key=Value" entry or other text. */
typedef struct
{
    char *Text;
    char *Section;
    char *Key;
    char *Value;
} Ini_Line;

typedef struct
{
    char     *Path;
    char     *Data;
    char     *Parts;
    Ini_Line *Lines;
    int       Count;
} Ini_File;

static char *Trim(char *Text)
{
    char *End;

    while (isspace((unsigned char)*Text))
        Text++;
    End = Text + strlen(Text);
    while (End > Text && isspace((unsigned char)End[-1]))
        End--;
    *End = '\0';
    return Text;
}

/* Reads the file into lines; a missing file has none. */
static void Load(const char *File_Name, Ini_File *Ini)
{
    FILE *File;
    long  Size = 0;
    char *p;
    int   i;

    Ini->Path = strdup(File_Name);
    for (p = Ini->Path; *p; p++)
        if (*p == '\\')
            *p = '/';

    File = fopen(Ini->Path, "rb");
    if (File != NULL && fseek(File, 0, SEEK_END) == 0)
        Size = ftell(File);
    Ini->Data = malloc(Size + 1);
    if (File != NULL)
    {
        rewind(File);
        Size = fread(Ini->Data, 1, Size, File);
        fclose(File);
    }
    Ini->Data[Size] = '\0';

    Ini->Lines = malloc((Size + 1) * sizeof(Ini_Line));
    Ini->Count = 0;
    for (p = (Size > 0) ? Ini->Data : NULL; p != NULL; )
    {
        char *Next = strchr(p, '\n');

        if (Next != NULL)
            *Next++ = '\0';
        Ini->Lines[Ini->Count++].Text = Trim(p);
        p = (Next != NULL && *Next != '\0') ? Next : NULL;
    }

    /* A copy of the lines is cut into names and values; Text stays whole for writing back. */
    Ini->Parts = malloc(Size + 1);
    memcpy(Ini->Parts, Ini->Data, Size + 1);
    for (i = 0; i < Ini->Count; i++)
    {
        Ini_Line *Line = &Ini->Lines[i];
        char     *Copy = Ini->Parts + (Line->Text - Ini->Data);
        char     *Mark;

        Line->Section = Line->Key = Line->Value = NULL;
        if (Copy[0] == '[' && (Mark = strchr(Copy, ']')) != NULL)
        {
            *Mark = '\0';
            Line->Section = Trim(Copy + 1);
        }
        else if ((Mark = strchr(Copy, '=')) != NULL)
        {
            *Mark = '\0';
            Line->Key = Trim(Copy);
            Line->Value = Trim(Mark + 1);
        }
    }
}

static void Free_Ini(Ini_File *Ini)
{
    free(Ini->Path);
    free(Ini->Data);
    free(Ini->Parts);
    free(Ini->Lines);
}

static int Find_Section(Ini_File *Ini, const char *Section)
{
    int i;

    for (i = 0; i < Ini->Count; i++)
        if (Ini->Lines[i].Section != NULL && strcasecmp(Ini->Lines[i].Section, Section) == 0)
            return i;
    return -1;
}

/* Index past the last non-empty line of the section whose header is at Header. */
static int Section_End(Ini_File *Ini, int Header)
{
    int i, End = Header + 1;

    for (i = Header + 1; i < Ini->Count && Ini->Lines[i].Section == NULL; i++)
        if (Ini->Lines[i].Text[0] != '\0')
            End = i + 1;
    return End;
}

static int Find_Key(Ini_File *Ini, int Header, const char *Key)
{
    int i, End = Section_End(Ini, Header);

    for (i = Header + 1; i < End; i++)
        if (Ini->Lines[i].Key != NULL && strcasecmp(Ini->Lines[i].Key, Key) == 0)
            return i;
    return -1;
}

/* The key's value, or NULL when the section or key is missing. */
static const char *Get_Value(Ini_File *Ini, const char *Section, const char *Key)
{
    int Header = Find_Section(Ini, Section);
    int Line = (Header >= 0) ? Find_Key(Ini, Header, Key) : -1;

    return (Line >= 0) ? Ini->Lines[Line].Value : NULL;
}

/* Adds Text and its NUL to a list; when it does not fit, the buffer keeps what fits, ends in a double
   NUL and the list's length becomes Size - 2, as on Windows. Returns 0 once the buffer is full. */
static int Add_To_List(char *Buffer, int Size, int *Used, const char *Text)
{
    int Length = strlen(Text) + 1;

    if (*Used + Length > Size - 1)
    {
        if (*Used < Size - 2)
            memcpy(Buffer + *Used, Text, Size - 2 - *Used);
        *Used = Size - 2;
        Buffer[Size - 2] = '\0';
        return 0;
    }
    memcpy(Buffer + *Used, Text, Length);
    *Used += Length;
    return 1;
}

/* Ends a list with its second NUL; the returned length leaves that NUL out. */
static int End_List(char *Buffer, int Used, Ini_File *Ini)
{
    Buffer[Used] = '\0';
    Free_Ini(Ini);
    return Used;
}

int GetPrivateProfileString(const char *Section, const char *Key, const char *Default, char *Buffer,
                            int Size, const char *File_Name)
{
    Ini_File    Ini;
    const char *Value;
    int         Length;

    if (Size <= 0)
        return 0;
    Load(File_Name, &Ini);
    Value = Get_Value(&Ini, Section, Key);
    if (Value == NULL)
        Value = (Default != NULL) ? Default : "";
    Length = strlen(Value);
    if (Length > Size - 1)
        Length = Size - 1;
    memcpy(Buffer, Value, Length);
    Buffer[Length] = '\0';
    Free_Ini(&Ini);
    return Length;
}

/* A value that does not start with a number gives the default too (see Ini_File_Manager.Read_Int). */
int GetPrivateProfileInt(const char *Section, const char *Key, int Default, const char *File_Name)
{
    Ini_File    Ini;
    const char *Value;
    char       *End = NULL;
    long        Number = 0;

    Load(File_Name, &Ini);
    Value = Get_Value(&Ini, Section, Key);
    if (Value != NULL)
        Number = strtol(Value, &End, 10);
    if (Value == NULL || End == Value)
        Number = Default;
    Free_Ini(&Ini);
    return (int)Number;
}

int GetPrivateProfileSectionNames(char *Buffer, int Size, const char *File_Name)
{
    Ini_File Ini;
    int      i, Used = 0;

    if (Size < 2)
        return 0;
    Load(File_Name, &Ini);
    for (i = 0; i < Ini.Count; i++)
        if (Ini.Lines[i].Section != NULL && !Add_To_List(Buffer, Size, &Used, Ini.Lines[i].Section))
            break;
    return End_List(Buffer, Used, &Ini);
}

/* Every non-empty line of the section, entries as "Key=Value". */
int GetPrivateProfileSection(const char *Section, char *Buffer, int Size, const char *File_Name)
{
    Ini_File Ini;
    int      i, End, Header, Used = 0;

    if (Size < 2)
        return 0;
    Load(File_Name, &Ini);
    Header = Find_Section(&Ini, Section);
    End = (Header >= 0) ? Section_End(&Ini, Header) : 0;
    for (i = Header + 1; Header >= 0 && i < End; i++)
    {
        Ini_Line *Line = &Ini.Lines[i];
        char     *Entry;
        int       Fits;

        if (Line->Text[0] == '\0')
            continue;
        Entry = malloc(strlen(Line->Text) + 1);
        if (Line->Key != NULL)
            sprintf(Entry, "%s=%s", Line->Key, Line->Value);
        else
            strcpy(Entry, Line->Text);
        Fits = Add_To_List(Buffer, Size, &Used, Entry);
        free(Entry);
        if (!Fits)
            break;
    }
    return End_List(Buffer, Used, &Ini);
}

/* Sets Key=Value in the section, creating the file, section or key as needed; a NULL Value deletes
   the key and a NULL Key the whole section. */
int WritePrivateProfileString(const char *Section, const char *Key, const char *Value, const char *File_Name)
{
    Ini_File Ini;
    FILE    *File;
    int      i, Header, Line = -1, End = 0, Insert_At = -1;

    Load(File_Name, &Ini);
    Header = Find_Section(&Ini, Section);
    if (Header >= 0)
    {
        End = Section_End(&Ini, Header);
        if (Key != NULL)
            Line = Find_Key(&Ini, Header, Key);
        if (Key != NULL && Value != NULL && Line < 0)
            Insert_At = End;
    }
    /* Deleting what is not there leaves the file as it is. */
    if ((Header < 0 || (Key != NULL && Line < 0)) && (Key == NULL || Value == NULL))
    {
        Free_Ini(&Ini);
        return 1;
    }

    File = fopen(Ini.Path, "wb");
    if (File == NULL)
    {
        Free_Ini(&Ini);
        return 0;
    }
    for (i = 0; i <= Ini.Count; i++)
    {
        if (i == Insert_At)
            fprintf(File, "%s=%s\r\n", Key, Value);
        if (i == Ini.Count || (Key == NULL && i >= Header && i < End))
            continue;
        if (i == Line)
        {
            if (Value != NULL)
                fprintf(File, "%s=%s\r\n", Key, Value);
            continue;
        }
        fprintf(File, "%s\r\n", Ini.Lines[i].Text);
    }
    if (Header < 0)
        fprintf(File, "[%s]\r\n%s=%s\r\n", Section, Key, Value);
    fclose(File);
    Free_Ini(&Ini);
    return 1;
}
