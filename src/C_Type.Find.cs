using System;
using AL4;

namespace AL4_project
{ // class C_Type: AL4.AL4_object

public partial class C_Type: AL4.AL4_object {

  // Определить,ссылается ли класс X_C из списка импорта
  public virtual void 
M_Use_imported(Ref_obj X_C) {
if ( ( CNT_M_Use_imported = CNT_M_Use_imported + 1 ) == 0 ) {}

Ref_obj V_I = NoneObj_C_Type.hard_link;

try {
  for ( int step_ = F_Import_.Count, 
  V_N = 0 + 0; V_N < step_; V_N++ ) {
    V_I = F_Import_[V_N].Obj.Assign_hard( V_I );
    // если мы находим наш, то выходим
    if ( (Object) V_I == (Object) X_C ) { if ( ! F_Used_imports_.Contains(
    X_C ) ) F_Used_imports_.Add_obj_weak( X_C );
      return; } } 
  
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return;
          } //ML
 finally {V_I.Ref_dec_hard();}//FT
 } // M_Use_imported


  // найти данный тип в ранее скомпилированных классах
  public virtual Ref_obj 
M_Find_type(string X_T) {
if ( ( CNT_M_Find_type = CNT_M_Find_type + 1 ) == 0 ) {}
// The recursion depth is capped at 128 levels; beyond that TooDeepRecursionException is thrown,
// and it is swallowed only at the outermost level.
if( AL4.AL4_system.Recursion_counter > 128 ) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;

Ref_obj Result_ = NoneObj_C_Type.hard_link;

int V_I = 0;

Ref_obj V_C = NoneObj_C_Type.hard_link;

int V_N = 0;

Ref_obj V_T = NoneObj_C_Type.hard_link;

try {
  // если это имя с префиксом-точкой
  if ( X_T.Contains(
  @".") ) { 
    // Only the first dot splits the name: for "A.B.C", "A" is resolved as a class and "B.C" is
    // then looked up inside that class, recursively.
    V_I = AL4_system.Find_str( X_T, @"." );
    // найдем префикс
    V_C = M_Find_type(AL4.
    AL4_system.Substring( X_T, 0, V_I - 1 ) ).Obj.Assign_hard( V_C );
    // если нет
    if ( AL4_system.Is_none( V_C ) ) { M_err(
        @"Class is not imported: " + AL4.AL4_system.Substring( X_T, 0, V_I - 1 ) ); }
    // нашли префикс - класс
    // теперь ищем тип класса
    Result_ = ((C_Type)V_C.Obj).M_Find_type(AL4.
    AL4_system.Substring( X_T, V_I + 1, X_T.Length - 1 ) ).Obj.Assign_hard( Result_ );
    // если не найдено
    if ( AL4_system.Is_none( Result_ ) ) { M_err(AL4.
      AL4_system.Substring( X_T, V_I + 1, X_T.Length - 1 ) + @" - type is not defined in the class: " + ((
      C_Type)V_C.Obj).F_Names[ 0 /*0 ind*/ ] ); }
    // проверка на видимость типа
    M_Can_be_imported( Result_, X_T );
    
    return Result_;
    //ML
    } // if 18
  // если это фигурные скобки - название процедурной связи
  if ( AL4_system.Single_symbol( X_T, 0 ).Equals(@"{") ) { if ( new FixAStr(new string[] {@"{Object}", 
    @"{}"
    }).Contains( X_T ) ) {
      Result_ = ((C_Compiler)M_comp().Obj).F_TYPE_OBJ.Obj.Assign_hard( Result_ );
      return Result_; } // if 1

    // фигурные скобки со значениями - константное перечисление
    if ( C_String_functions.M_Lower( AL4_system.Single_symbol( X_T, 1 ) ).Equals(
    AL4_system.Single_symbol( X_T, 1 ) ) ) { Result_ = 
        M_Find_enum( X_T, true, ! ((C_Parser)F_Parse.Obj).F_Case_insensitive ).Obj.Assign_hard( Result_ );
      // если не нашли 
      if ( ! AL4_system.Is_none( Result_ ) ) {
        // если нашли то вернем из данного метода
        return Result_; } //ML
      //FI
      } //ML
    else { // используем регистро-независимый поиск
      // имя без точки
      // ищем в своём классе
      if ( F_Names.Contains( X_T ) ) { // нашли в самом себе
        Result_ = hard_link.Obj.Assign_hard( Result_ );
        // если это трансляция то выберем ссылочный тип
        if ( ((C_Type)Result_.Obj).F_Is_translation ) { Result_ = ((
          C_Type)Result_.Obj).F_Base_.Obj.Assign_hard( Result_ ); }
        //FI
        return Result_; } 
      else { // в текущем классе может быть какая-то строка в нижнем регистре, если любой из них - любой регистр
      // A case-insensitive match on the class's own names is allowed when either the class being
      // compiled or this class accepts any case.
      if ( ( ((C_Type)((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_class.Obj).M_Any_case() || 
            M_Any_case() 
          ) && M_name_in_nocase( X_T, 
            F_Names 
          ) ) {
          // нашли в самом себе
          Result_ = hard_link.Obj.Assign_hard( Result_ );
          // если это трансляция то выберем ссылочный тип
          if ( ((C_Type)Result_.Obj).F_Is_translation ) { Result_ = ((
            C_Type)Result_.Obj).F_Base_.Obj.Assign_hard( Result_ ); }
          //FI
          return Result_; } //ML
        //FI
        } //ML
      
      } //ML
    // затем среди импортируемых
    int step_ = (F_Import_.Count + F_Test_import_.Count) - 1;
    for ( 
    V_N = 0 + 0; V_N <= step_; V_N++ ) {
      if ( V_N < F_Import_.Count ) {// основные
        V_C = F_Import_[V_N].Obj.Assign_hard( V_C );
        } //ML
      else {// тестовые, только для функций теста
        if ( ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test ) {
          // не тестовый класс - выхоим из цикла
          break; } //ML
        //FI
        V_C = F_Test_import_[V_N - F_Import_.Count].Obj.Assign_hard( V_C );
        } //ML
      //FI
      // не совпадает - далее
      if ( ! ((C_Type)V_C.Obj).F_Names.Contains( X_T ) && ( ! ((C_Type)V_C.Obj).M_Any_case() && ! M_Any_case() || ! M_name_in_nocase( X_T,
        ((C_Type)V_C.Obj).F_Names ) ) ) {
          // не совпадает - далее
          } //ML
      else { if ( ! F_Used_imports_.Contains( V_C ) ) F_Used_imports_.Add_obj_weak( V_C );
        Result_ = V_C.Obj.Assign_hard( Result_ );
        // чтобы трансляция не была переключением по импорту, выбираем базовый класс
        if ( ((C_Type)Result_.Obj).F_Is_translation ) { Result_ = ((
          C_Type)Result_.Obj).F_Base_.Obj.Assign_hard( Result_ ); }
        //FI
        return Result_; } //ML

      } //step_
    // ищем в текущем классе в нижнем регистре (приоритет ниже, чем у импортируемых классов)
    if ( M_Any_case() ) { M_Provide_names_lowered();
      if ( F_Names_low.Contains( C_String_functions.M_Lower(
 X_T ) ) ) {
        Result_ = hard_link.Obj.Assign_hard( Result_ );
        return Result_; } // if 1
      } //ML
    else { if ( F_Names.Contains( X_T ) ) {
        Result_ = hard_link.Obj.Assign_hard( Result_ );
        return Result_; } // if 1
    /*FI*/ }
    // если до сюда дошли и не нашли, то это ошибка
    if ( ! ((C_Compiler)M_comp().Obj).F_TEST_value ) { M_err(
      @"Unknown type: " + X_T );
      return Result_; }
    //ML
    } // if 18
  // определяем тип
  switch( X_T ) {// select 3
    case @"BOOL":
    case @"BOOLEAN":
      Result_ = ((
          C_Compiler)M_comp().Obj).F_TYPE_BOOL.Obj.Assign_hard( Result_ );
      
      break;
      
    case @"BYTE":
      Result_ = ((
          C_Compiler)M_comp().Obj).F_TYPE_BYTE.Obj.Assign_hard( Result_ );
      // обнаружим использование функций byte:xxx() такое использование
      M_Detect(4);
      break;
      
    case @"INT":
    case @"INTEGER":
      Result_ = ((
          C_Compiler)M_comp().Obj).F_TYPE_INT.Obj.Assign_hard( Result_ );
      
      break;
      
    case @"REAL":
      Result_ = ((
          C_Compiler)M_comp().Obj).F_TYPE_REAL.Obj.Assign_hard( Result_ );
      
      break;
      
    case @"STR":
    case @"STRING":
      Result_ = ((
          C_Compiler)M_comp().Obj).F_TYPE_STR.Obj.Assign_hard( Result_ );
      
      break;
      
    default: M_err(
        @"Unknown type: " + X_T );
      break;
    } // select 3
  
  
  
  return Result_;
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            // The exception is rethrown at every nested level and handled only at depth 1, which
            // returns none.
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return NoneObj_C_Type.hard_link;
          } //ML
 catch (AL4.TooDeepRecursionException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return NoneObj_C_Type.hard_link;
          } //ML
 finally {AL4.AL4_system.Recursion_counter--;V_T.Ref_dec_hard();V_C.Ref_dec_hard();}//FT
 } // M_Find_type


  // проверка имени на отличие только в регистре букв
  public static bool 
M_name_in_nocase(string X_Name, DynAStr X_A) {
if ( ( CNT_M_name_in_nocase = CNT_M_name_in_nocase + 1 ) == 0 ) {}

// результат 
// подставляем сразу результат true в выражение
bool Result_ = false;

// данное имя приводим к нижнему регистру
string V_L = "";

// текущее имя
string V_C = "";

int step_ = X_A.Count - 1;

// приводим к нижнему регистру
V_L = C_String_functions.M_Lower( X_Name );
for ( 
int V_I = 0 + 0; V_I <= step_; V_I++ ) { V_C = X_A[ V_I ];
  // Every element is compared even after a match; the result is an OR over all names, and an empty
  // list gives false.
  Result_ = Result_ || V_L.Equals(C_String_functions.M_Lower( V_C ) );
} // step_
return Result_;
} // M_name_in_nocase


  // найти данное перечисление в ранее скомпилированных классах
  public virtual Ref_obj 
M_Find_enum(string X_T, bool X_Structures, bool X_Error) {
if ( ( CNT_M_Find_enum = CNT_M_Find_enum + 1 ) == 0 ) {}

Ref_obj Result_ = NoneObj_C_Type.hard_link;

try {
  Result_ = 
    M_find_enum_or_struct( X_T, X_Structures, X_Error ).Obj.Assign_hard( Result_ );
  // если нашли то добавим класс в список используемых
  if ( ! AL4_system.Is_none( Result_ ) && ! F_Used_imports_.Contains( Result_ ) ) F_Used_imports_.Add_obj_weak(
        Result_ );
  // проверим есть ли модификаторы ошибки и устаревания и выведем соответствующие сообщения
  if ( ((////
      C_Type)Result_.Obj).F_Modifiers[C_Type.E_class_mod.ABANDONED] && ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE] )
  { ((C_Parser)F_Parse.Obj).M_Err( 
      @"Type " + X_T + @" is abandoned, use instead: " + ((C_Type)Result_.Obj).F_Deprecate ); }
  
  if ( ((////
      C_Type)Result_.Obj).F_Modifiers[C_Type.E_class_mod.DEPRECATED] && ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Modifiers[C_Fun.E_fun_mod.NATIVE] )
  { ((C_Parser)F_Parse.Obj).M_Warn( 
      @"Type " + X_T + @" is deprecated, use instead: " + ((C_Type)Result_.Obj).F_Deprecate );
    }
  
  return Result_;
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return NoneObj_C_Type.hard_link;
          } //ML
 finally {}//FT
 } // M_Find_enum


  // поиск перечисления или структуры по имени
  public virtual Ref_obj 
M_find_enum_or_struct(string X_T, bool X_Structures, bool X_Error) {
if ( ( CNT_M_find_enum_or_struct = CNT_M_find_enum_or_struct + 1 ) == 0 ) {}
if( AL4.AL4_system.Recursion_counter > 128 ) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;

Ref_obj Result_ = NoneObj_C_Type.hard_link;

Ref_obj V_C = NoneObj_C_Type.hard_link;

Ref_obj V_T = NoneObj_C_Type.hard_link;

int V_N = 0;

Ref_obj V_I = NoneObj_C_Type.hard_link;

int step_;

try {
  // в перечислениях
  step_ = F_Enums_.Count - 1;
  for ( 
  V_N = 0 + 0; V_N <= step_; V_N++ ) {
    V_C = F_Enums_[V_N].Obj.Assign_hard( V_C );
    // Enumerations are searched first, then structures only when X_Structures is set; the first
    // match wins, and a translation resolves to its base type.
    if ( ((C_Type)V_C.Obj).F_Names.Contains( X_T ) ) {
      Result_ = V_C.Obj.Assign_hard( Result_ );
      // если это трансляция то выберем ссылочный тип
      if ( ((C_Type)Result_.Obj).F_Is_translation ) { Result_ = ((
        C_Type)Result_.Obj).F_Base_.Obj.Assign_hard( Result_ ); }
      //FI
      return Result_; }
    //FI
    } //step_

  // структуры сейчас ищутся после базовых типов, иначе спотыкается byte:
  // перед поиском структур, если нужно, нужно проверить
  // а не базовые ли типы этот случай
  if ( X_Structures ) {
    // в структурах
    step_ = F_Structures_.Count - 1;
    for ( 
    V_N = 0 + 0; V_N <= step_; V_N++ ) {
      V_T = F_Structures_[V_N].Obj.Assign_hard( V_T );
      if ( ((C_Type)V_T.Obj).F_Names.Contains( X_T ) ) {// нашли
        Result_ = V_T.Obj.Assign_hard( Result_ );
        break; }
      //FI
      } //step_
    if ( ! AL4_system.Is_none( Result_ ) ) {
      // если это трансляция то выберем ссылочный тип
      if ( ((C_Type)Result_.Obj).F_Is_translation ) { Result_ = ((
          C_Type)Result_.Obj).F_Base_.Obj.Assign_hard( Result_ ); }
      //FI
      return Result_; }
    //FI
    }
  //FI
  // а теперь в импортируемых классах
  // в основных импортируемых и импортируемых только для функций теста
  // чтобы исключить рекурсию, ограничиваемся совершенно специфическим случаем
  if ( (Object) ((C_Compiler)M_comp().Obj).F_Current_class != (Object) hard_link ) {
    // ищем в других классах
    // если это тестовый класс, то ищем перебирая основные и тестовые классы
    return Result_; }
  //FI
  step_ = (F_Import_.Count + F_Test_import_.Count) - 1;
  for ( 
  V_N = 0 + 0; V_N <= step_; V_N++ ) {
    if ( V_N < F_Import_.Count ) {// основные
      V_C = F_Import_[V_N].Obj.Assign_hard( V_C );
      } //ML
    else {// тестовые, только для функций теста
      if ( ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test ) {
        // не тестовый класс - выхоим из цикла
        break; } //ML
      //FI
      V_C = F_Test_import_[V_N - F_Import_.Count].Obj.Assign_hard( V_C );
      } //ML
    //FI
    Result_ = ((
      C_Type)V_C.Obj).M_find_enum_or_struct( X_T, X_Structures, true ).Obj.Assign_hard( Result_ );
    // если нашли то добавим класс в список используемых
    if ( ! AL4_system.Is_none( Result_ ) ) { if ( ! F_Used_imports_.Contains( V_C ) ) F_Used_imports_.Add_obj_weak(
            V_C );
        // если это трансляция то выберем ссылочный тип
        if ( ((C_Type)Result_.Obj).F_Is_translation ) { Result_ = ((
            C_Type)Result_.Obj).F_Base_.Obj.Assign_hard( Result_ ); }
        //FI
        return Result_; }
    //FI
    } //step_
  // если дошли досюда, тогда ошибка
  if ( ! X_Error ) {
    return Result_; }
  //FI
  M_err(
    @"Type " + X_T + @" was not found" );
  
  return Result_;
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return NoneObj_C_Type.hard_link;
          } //ML
 catch (AL4.TooDeepRecursionException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return NoneObj_C_Type.hard_link;
          } //ML
 finally {AL4.AL4_system.Recursion_counter--;V_T.Ref_dec_hard();V_C.Ref_dec_hard();V_I.Ref_dec_hard();}//FT
 } // M_find_enum_or_struct


  // Найти данный пункт в текущем перечислении
  public virtual Ref_obj 
M_Find_enum_item(string X_N) {
if ( ( CNT_M_Find_enum_item = CNT_M_Find_enum_item + 1 ) == 0 ) {}

Ref_obj Result_ = C_Var.NoneObj_C_Var.hard_link;

try {// топорная, если пункт не найден
  // а нужна более мягкая 
  Result_ = M_Search_enum_item(X_N
   ).Obj.Assign_hard( Result_ );
  // This is the strict form of M_Search_enum_item: a miss is reported with the enumeration's last
  // name.
  if ( AL4_system.Is_none( Result_ ) ) { M_err( 
      @"Item " + X_N + @" was not found in enumeration " + F_Names[ F_Names.Count - 1 ] ); }
  
  
  return Result_;
} 
 finally {}//FT
 } // M_Find_enum_item


  // Найти данный пункт в текущем перечислении
  public virtual Ref_obj 
M_Search_enum_item(string X_N) {
if ( ( CNT_M_Search_enum_item = CNT_M_Search_enum_item + 1 ) == 0 ) {}

Ref_obj Result_ = C_Var.NoneObj_C_Var.hard_link;

string V_N = "";

int step_;

Ref_obj V_I = C_Var.NoneObj_C_Var.hard_link;

try {
  // The item search is meant only for kind 4; for any other kind an error is reported before
  // searching.
  if ( ! ( F_Kind == C_Type.E_kind_type.ENUM ) ) { M_err(
      @"Type " + F_Names[ F_Names.Count - 1 ] + @" is not a enumeration so it can not contain " + X_N ); }
  // выберем тот или иной вариант поиска, чтобы не искать одни и те же условия в цикле
  // дополнительный фактор оптимизации состоит в том, что вызывающий метод берет тот же флаг из этого же класса
  if ( ((C_Type)((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_class.Obj).M_Any_case() ) { V_N = C_String_functions.M_Lower(
 X_N );
    step_ = F_Items.Count - 1;
    for ( 
    int V_K = 0 + 0; V_K <= step_; V_K++ ) {
      V_I = F_Items[V_K].Obj.Assign_hard( V_I );
      // о таком разделении на разные случаи нужно заботиться и методу Find_enum()
      ((C_Var)V_I.Obj).M_Provide_names_lowered();
      if ( ((C_Var)V_I.Obj).F_Names_low.Contains( V_N
       ) ) {
        Result_ = V_I.Obj.Assign_hard( Result_ );
        return Result_; }
      //FI
      } //ML
    
    return Result_; }
  //FI
  step_ = F_Items.Count - 1;
  for ( 
  int V_K = 0 + 0; V_K <= step_; V_K++ ) {
    V_I = F_Items[V_K].Obj.Assign_hard( V_I );
    if ( ((C_Var)V_I.Obj).F_Names.Contains( X_N ) ) {
      Result_ = V_I.Obj.Assign_hard( Result_ );
      return Result_; }
    //FI
    } //ML
  
  
  return Result_;
} 
 finally {V_I.Ref_dec_hard();}//FT
 } // M_Search_enum_item


  // Найти данный таблицу в ранее скомпилированных классах
  public virtual Ref_obj 
M_Find_table(string X_Name) {
if ( ( CNT_M_Find_table = CNT_M_Find_table + 1 ) == 0 ) {}
if( AL4.AL4_system.Recursion_counter > 128 ) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;

Ref_obj Result_ = C_Table.NoneObj_C_Table.hard_link;

Ref_obj V_Cc = NoneObj_C_Type.hard_link;

Ref_obj V_I = C_Table.NoneObj_C_Table.hard_link;

int V_N = 0;

Ref_obj V_C = NoneObj_C_Type.hard_link;

try {
  // When a table of this class matches, this class is added to the current class's used imports,
  // so using a table does not require an explicit import.
  V_Cc = ((C_Compiler)((C_Parser)F_Parse.Obj).M_Compiler().Obj).F_Current_class.Obj.Assign_hard( V_Cc );
  int step_ = F_Table.Count - 1;
  for ( 
  V_N = 0 + 0; V_N <= step_; V_N++ ) {
    V_I = F_Table[V_N].Obj.Assign_hard( V_I );
    if ( ((C_Table)V_I.Obj).F_Names.Contains( X_Name ) ) {
      // так как это таблица текущего класса, то поставим себя на список импорта
      // таким образом мы обходим наложение ключеного слова импорт в описание
      if ( ! ((C_Type)V_Cc.Obj).F_Used_imports_.Contains( hard_link ) ) ((C_Type)V_Cc.Obj.write).F_Used_imports_.Add_obj_weak(
                hard_link);
      Result_ = V_I.Obj.Assign_hard( Result_ );
      return Result_; }
    //FI
    } //ML
  
  // возможно таблицы импортируюся
  if ( ! ( (Object) hard_link == (Object) ((
      C_Compiler)M_comp().Obj).F_Current_class ) ) {
    // если это тестовый класс, то ищем только в других тестовых классах
    return Result_; }
  //FI
  step_ = (F_Import_.Count + F_Test_import_.Count) - 1;
  for ( 
  V_N = 0 + 0; V_N <= step_; V_N++ ) {
    if ( V_N < F_Import_.Count ) {// основные
      V_C = F_Import_[V_N].Obj.Assign_hard( V_C );
      } //ML
    else {// тестовые, только для функций теста
      if ( ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test ) {
        // не тестовый класс - выхоим из цикла
        break; } //ML
      //FI
      V_C = F_Test_import_[V_N - F_Import_.Count].Obj.Assign_hard( V_C );
      } //ML
    //FI
    Result_ = ((
      C_Type)V_C.Obj).M_Find_table( X_Name ).Obj.Assign_hard( Result_ );
    // The first import that defines the table wins; a miss in the nested search has already been
    // reported inside it.
    if ( ! AL4_system.Is_none( Result_ ) ) {
      return Result_ ;}
    //FI
    } //step_
  // если до сюда дошли и не нашли, то это ошибка
  ((C_Parser)F_Parse.Obj).M_Err(
    @"Table " + X_Name + @" is not defined" );
  
  return Result_;
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return C_Table.NoneObj_C_Table.hard_link;
          } //ML
 catch (AL4.TooDeepRecursionException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return C_Table.NoneObj_C_Table.hard_link;
          } //ML
 finally {AL4.AL4_system.Recursion_counter--;V_Cc.Ref_dec_hard();V_I.Ref_dec_hard();V_C.Ref_dec_hard();}//FT
 } // M_Find_table


  // Найти данный метод в ранее скомпилированных классах
  public virtual Ref_obj 
M_Find_fun(string X_N, bool X_Usage_inc) {
if ( ( CNT_M_Find_fun = CNT_M_Find_fun + 1 ) == 0 ) {}

Ref_obj Result_ = C_Fun.NoneObj_C_Fun.hard_link;

int V_F = 0;

Ref_obj V_A = C_Fun.NoneObj_C_Fun.hard_link;

string V_B = "";

try {
  // проверяем как статус функции, так и флаг (чтобы при запросе устанавливаемого статуса назад не возвращались функции с противоположным статусом)
  V_F = 0 //m_Hidden
   + 8 /*m_Static*/;
  // фильтр на не <<зеркало>> выключать
  if ( ! M_Any_case() ) { V_F|= 0 //m_New_style
    + 0 //m_Safe
    + 4 /*m_Lower_eq*/; }
  //FI
  // пытаемся найти статическую функцию
  Result_ = 
    M_Search_fun( X_N, V_F, X_Usage_inc ).Obj.Assign_hard( Result_ );
  // если нашли, то выходим
  if ( ! AL4_system.Is_none( Result_ ) ) {
    return Result_; }
  //FI
  if ( ((C_Compiler)M_comp().Obj).F_Verbose ) {// не нашли, если подробный режим,
    // то посмотрим нужна была ли нестатическая функция
    V_A = M_Search_fun( X_N, 
        8 /*m_Static*/, 
        X_Usage_inc ).Obj.Assign_hard( V_A );
    // если найдена, то выдадим полезное сообщение
    if ( ! AL4_system.Is_none( V_A ) ) { V_B = "Function " + X_N;
      V_B+= 
        " was not found, may be you mean ";
      V_B+= ((C_Type)((C_Fun)V_A.Obj).M_Class().Obj).M_Whole_name();
      V_B = V_B + "." + ((C_Fun)V_A.Obj).M_Whole_name() + "?";
      
      M_err( V_B );
      return Result_; }
    //FI
    }
  //FI
  // не смогли найти, уходим с ошибкой
  M_err(
    @"Function " + X_N + @" was not found: " + ((
    C_Parser)F_Parse.Obj).M_Next20() );
  
  return Result_;
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return C_Fun.NoneObj_C_Fun.hard_link;
          } //ML
 finally {V_A.Ref_dec_hard();}//FT
 } // M_Find_fun


  // ищем функцию, причем такую функцию, которая может быть вызвана статически по префиксу
  public virtual Ref_obj 
M_Find_fun_of_val(string X_N) {
if ( ( CNT_M_Find_fun_of_val = CNT_M_Find_fun_of_val + 1 ) == 0 ) {}

Ref_obj Result_ = C_Fun.NoneObj_C_Fun.hard_link;

try {
  // пытаемся найти функцию
  Result_ = 
    M_Find_fun( X_N, true ).Obj.Assign_hard( Result_ );
  // требуем признак функции, которая может быть вызвана статически по префиксу
  if ( ! ((C_Fun)Result_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] ) {
    M_err(
      @"Function " + X_N + @" is not a static function, so it can not be called for such prefix: " + ((
      C_Parser)F_Parse.Obj).M_Next20() ); }
  
  
  return Result_;
} 
 finally {}//FT
 } // M_Find_fun_of_val


  // Найти данный метод в ранее скомпилированных классах
  public virtual Ref_obj 
M_Search_fun(string X_N, int X_Flags, bool X_Usage_inc) {
if ( ( CNT_M_Search_fun = CNT_M_Search_fun + 1 ) == 0 ) {}
if( AL4.AL4_system.Recursion_counter > 128 ) throw new AL4.TooDeepRecursionException();
AL4.AL4_system.Recursion_counter++;

Ref_obj Result_ = C_Fun.NoneObj_C_Fun.hard_link;

Ref_obj V_Cc = NoneObj_C_Type.hard_link;

string V_Cc_str;

int V_K = 0;

Ref_obj V_I = NoneObj_C_Type.hard_link;

int V_F = 0;

Ref_obj V_X = C_Fun.NoneObj_C_Fun.hard_link;

string V_T = "";

try {
  V_Cc = ((C_Compiler)M_comp().Obj).F_Current_class.Obj.Assign_hard( V_Cc );
  // не случится если в самом начале 
  if ( AL4.AL4_system.Is_none( V_Cc ) ) { V_Cc = hard_link.Obj.Assign_hard( V_Cc ); }
  
  // ищем в собственном классе
   Result_ = 
    M_do_search_fun( X_N, X_Flags, X_Usage_inc 
     ).Obj.Assign_hard( Result_ );
  // перескакиваем на собственные классы пересекающихся функций
  if ( ! AL4_system.Is_none( ((C_Fun)Result_.Obj).F_Redirect_ ) ) {
    Result_ = ((
      C_Fun)Result_.Obj).F_Redirect_.Obj.Assign_hard( Result_ ); }
  //FI
  // запоминаем функцию для возможной последующей компоновки
  // но если это сравнение адекватных типов - то работает более оптимальное сравнение
  // результат в большинстве случаев будет пустой и приоритет следует отдать условию
  // что Result_ иё пустой 
  // но если функция Result_ уже была вызвана, то повторно не запоминаем
  // X_Usage_inc говорит о том, что нужно устанавлимать признак использования, если использование еще не определилось, то не устанавливаем и не запоминаем использованную функцию
  if ( ! AL4_system.Is_none( Result_ ) && X_Usage_inc != false && ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Call_functions_.Contains(
    Result_) ) {
    // Calls made while F_Disable_collecting_call is set or during a dummy compile are not
    // collected, so trial compilations leave no call edges.
    if ( ! F_Disable_collecting_call && ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Dummy_compile ) {
      ((////
          C_Fun)((C_Compiler)M_comp().Obj.write).F_Current_fun.Obj.write).F_Call_functions_.Add_obj_weak( Result_ );
      // запоминаем, из какого метода класса обращаемся к этой функции
      // при диагностике оболочек магии часто вылезает ошибка с тем, что эта функция является чисто функцией теста
      if ( ! AL4_system.Is_none( ((C_Compiler)M_comp().Obj).F_Current_fun ) && ! AL4_system.Is_none( ((C_Fun)((
          C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Class() ) ) { V_Cc_str = ((C_Type)((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).M_Class().Obj).M_Whole_name();
        V_Cc_str = V_Cc_str + "." + ((
          C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Names[ 0 /*0 ind*/ ];
        ((////
            C_Fun)((C_Compiler)M_comp().Obj.write).F_Current_fun.Obj.write).F_Call_from.Add(
          V_Cc_str ); }
      //FI
      }
    //FI
    // ставим класс этой функции на включаемые, чтобы импортировать
    // а если компиляция идет в фиктивном методе класса, то не ставим ничего
    if ( X_Usage_inc && ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test && ! ((
        C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Dummy_compile ) { if ( ! (
      (Object) V_Cc == (Object) ((
      C_Fun)Result_.Obj).M_Class() ) && ! ((C_Type)V_Cc.Obj).F_Used_imports_.Contains( ((C_Fun)Result_.Obj).M_Class(
        ) ) ) ((C_Type)V_Cc.Obj.write).F_Used_imports_.Add_obj_weak(
                ((C_Fun)Result_.Obj).M_Class() );
      //FI
      // увеличиваем счетчик использования данной функции 
      ((////
          C_Fun)Result_.Obj.write).F_Usage_count = ((C_Fun)Result_.Obj).F_Usage_count + 1; }
    //FI
    } //ML
  // ищем в импортируемых по порядку объявления в начале программы
  // в основных импортируемых и импортируемых только для функций теста
  if ( ((////
        C_Fun)Result_.Obj).F_Modifiers[C_Fun.E_fun_mod.STATIC] && (Object) ((
      C_Compiler)M_comp().Obj).F_Current_class == (Object) hard_link ) {
    int step_ = (F_Import_.Count + F_Test_import_.Count) - 1;
    for ( 
    V_K = 0 + 0; V_K <= step_; V_K++ ) {
      if ( V_K < F_Import_.Count ) {// основные
        V_I = F_Import_[V_K].Obj.Assign_hard( V_I );
        } //ML
      else {// тестовые, только для функций теста
        if ( ! ((C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Is_test ) {
          // не тестовый класс - выхоим из цикла
          break; } //ML
        //FI
        V_I = F_Test_import_[V_K - F_Import_.Count].Obj.Assign_hard( V_I );
        } //ML
      //FI
      // не проверяем себя
      if ( (Object) V_I == (Object) ((
      C_Fun)Result_.Obj).M_Class() ) {
      } //ML
      else { V_F = 1 //m_Hidden
          | X_Flags & 4 //m_Lower_eq
            ;
        V_X = C_Fun.NoneObj_C_Fun.hard_link.Obj.Assign_hard( V_X );
        // Imported classes are searched only when the caller asked for static functions (flag 8);
        // otherwise V_X stays none and no ambiguity is reported.
        if ( ( X_Flags & 8 ) != 0 ) V_X = ((C_Type)V_I.Obj).M_Search_fun( X_N, V_F, X_Usage_inc ).Obj.Assign_hard( V_X
          );
        // если нашли другую среди импортированных
        if ( ! ( (Object) V_X == (Object) Result_ || AL4_system.Is_none( V_X ) || ! ((C_Fun)V_X.Obj).M_Is_public() ) )
           {
          // то выдаем диагностику неуникальности обращения по простому имени
          // вторая ситуация в том, что текущий класс и импортированный класс
          // оба имеют функцию, но функция текущего класса в текущий класс не импортирована
          // все равно возникает неоднозначность
          if ( ! ((C_Compiler)M_comp().Obj).F_Suppress_err ) { V_T = "Function " + X_N;
            V_T+= 
            " is defined in several available classes (e.g., in";
            V_T = V_T + " " + ((C_Type)((////
            C_Fun)Result_.Obj).M_Class().Obj).M_Whole_name();
            V_T = V_T + " and in " + ((C_Type)V_I.Obj).M_Whole_name();
            V_T+= 
            "), so it is necessary to specify the class in form {Name}.f()";
            
            ((C_Parser)F_Parse.Obj).M_Err( V_T ); 
            
            return Result_;}
          //FI
          } //ML
        
        } //ML
      } //step_
    } 
  //FI
  if ( AL4_system.Is_none( Result_ ) ) {
    return Result_; }
  //FI
  if ( ! ((C_Fun)Result_.Obj).F_Is_system && ! ((C_Type)V_Cc.Obj).M_Is_descend( ((
      C_Fun)Result_.Obj).M_Class( ),
      M_comp( ) ) && ! ((C_Type)V_Cc.Obj).M_Importing( ((
      C_Fun)Result_.Obj).M_Class( ) ) && ! ((
      C_Compiler)M_comp().Obj).F_Suppress_err ) { V_T = 
      @"Function is from class";
    V_T = V_T + @" " + ((C_Type)((C_Fun)Result_.Obj).M_Class().Obj).M_Whole_name();
    V_T+= 
      @" which is not imported";
    V_T = V_T + @": " + ((C_Fun)Result_.Obj).M_Whole_name();
    V_T = V_T + @" cc=" + ((C_Type)V_Cc.Obj).F_Final_name;
    ((C_Parser)F_Parse.Obj).M_Err( V_T ); }
  
  return Result_;
} 
catch (System.OutOfMemoryException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return C_Fun.NoneObj_C_Fun.hard_link;
          } //ML
 catch (AL4.TooDeepRecursionException excpt_) {
            AL4.AL4_system.Any_exception(excpt_);
            if ( AL4.AL4_system.Recursion_counter > 1 ) throw;
            return C_Fun.NoneObj_C_Fun.hard_link;
          } //ML
 finally {AL4.AL4_system.Recursion_counter--;V_Cc.Ref_dec_hard();V_I.Ref_dec_hard();V_X.Ref_dec_hard();}//FT
 } // M_Search_fun


  // Определить,импортирует ли класс данный класс
  public virtual bool 
M_Importing(Ref_obj X_C) {
if ( ( CNT_M_Importing = CNT_M_Importing + 1 ) == 0 ) {}

// результат
bool Result_ = false;

Ref_obj V_I = NoneObj_C_Type.hard_link;

try {
  int step_ = F_Import_.Count - 1;
  for ( 
  int V_N = 0 + 0; V_N <= step_; V_N++ ) {
    // в основных импортируемых может встретиться 
    V_I = F_Import_[V_N].Obj.Assign_hard( V_I );
    // проверка на трансляцию должно быть только у импорта
    if ( (Object) V_I == (Object) X_C || (Object) ((C_Type)V_I.Obj).F_Translated_to_ == (Object) X_C
     ) {
      Result_ = true;
      return Result_; }
    //FI
    } //ML
  
  // Debug imports count only while a debug body is compiled, and test imports only in test mode.
  if ( ((
      C_Fun)((C_Compiler)M_comp().Obj).F_Current_fun.Obj).F_Compiling_debug ) {
    step_ = F_Debug_import_.Count - 1;
    for ( 
    int V_N = 0 + 0; V_N <= step_; V_N++ ) {
      V_I = F_Debug_import_[V_N].Obj.Assign_hard( V_I );
      if ( (Object) V_I == (Object) X_C || (Object) ((C_Type)V_I.Obj).F_Translated_to_ == (Object) X_C
       ) {
        Result_ = true;
        return Result_; }
      //FI
      } //ML
    
    } //ML
  
  if ( ((C_Compiler)M_comp().Obj).F_TEST_value ) {
    step_ = F_Test_import_.Count - 1;
    for ( 
    int V_N = 0 + 0; V_N <= step_; V_N++ ) {
      V_I = F_Test_import_[V_N].Obj.Assign_hard( V_I );
      if ( (Object) V_I == (Object) X_C || (Object) ((C_Type)V_I.Obj).F_Translated_to_ == (Object) X_C
       ) {
        Result_ = true;
        return Result_; }
      //FI
      } //ML
    
    } //ML
  
  return Result_;
} 
 finally {V_I.Ref_dec_hard();}//FT
 } // M_Importing


  // обеспечим заполнение в хэш-таблице всех функций
  public virtual void 
M_provide_hash_table_functions() {
if ( ( CNT_M_provide_hash_table_functions = CNT_M_provide_hash_table_functions + 1 ) == 0 ) {}

int V_N = 0;

Ref_obj V_C = C_Fun.NoneObj_C_Fun.hard_link;

string V_S = "";

int V_H = 0;

try {
  // если уже все в таблице 
  if ( ! ( F_Amount_of_known < F_Method.Count ) ) { 
    return; }
  //FI
   if ( F_Table_fun.Count == 0 ) C_Calc_hash.M_Allocate_capacity(F_Table_fun,4096
  );
  int step_ = F_Method.Count - 1;
  for ( 
  V_N = F_Amount_of_known + 0; V_N <= step_; V_N++ ) { V_C = F_Method[V_N].Obj.Assign_hard( V_C );
    // Empty slots and methods without names are skipped but still count toward F_Amount_of_known.
    if ( AL4_system.Is_none( V_C ) || ((C_Fun)V_C.Obj).F_Names.Count == 0 ) {
      } //ML
    else {
    int vstep_ = ((C_Fun)V_C.Obj).F_Names.Count;
      for ( 
      int V_K = 0 + 0; V_K < vstep_; V_K++ ) { V_S = ((C_Fun)V_C.Obj).F_Names[ V_K ];
          V_H = C_Calc_hash.M_Calc_hash12(V_S);
        // A slot already taken by another method (or by an earlier name of the same method) is set
        // to -1, so -1 marks a hash collision and callers must fall back to a full search; 0 means
        // empty, which also makes method index 0 look like an empty slot when it is written.
        if ( F_Table_fun[V_H] != 0 ) {
          F_Table_fun[
                  V_H] = (-1);
          } //ML
        else {
      F_Table_fun[
                  V_H] = V_N; }
          //FI
        } //step_ 
      
      } //FI
    
    } //step_
  // Only methods from F_Amount_of_known onward are hashed on each call, so methods appended later
  // are indexed incrementally; removing or reordering F_Method entries would leave stale indices
  // in F_Table_fun.
  F_Amount_of_known = F_Method.Count;
} 
 finally {V_C.Ref_dec_hard();}//FT
 } // M_provide_hash_table_functions


} // class C_Type


} // namespace AL4_project
